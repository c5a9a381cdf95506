// Stand-in report service, designer part: design sessions over the report files of the reports
// folder (the page XAML format is described on DesignProperties). A session edits its own copy of
// the page XAML: the edit actions are applied to it as plain XML, SaveReport writes it back to the
// report file (and the watermark to <reportName>.watermark), ClearReport drops it. The field list
// is answered from the folder's schema.xml. The layout and order commands act on the controls they
// name (ControlName, then the parameters) that share the first one's parent band.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.XtraReports.Service {
	public partial class ReportService : IAsyncReportDesignerService {
		static readonly XNamespace DesignNamespace = "clr-namespace:DevExpress.Xpf.ReportDesigner.Native;assembly=ReportDesigner";
		const string ControlTypePrefix = "DevExpress.XtraReports.UI.";
		// The designer's snap grid step (SnapGridPainterService), in page units.
		const double GridStep = 12;
		readonly Dictionary<ReportSessionId, DesignSession> sessions = new Dictionary<ReportSessionId, DesignSession>();

		#region designer helpers
		static XName Design(string property) {
			return DesignNamespace + ("DesignProperties." + property);
		}
		static double GetDouble(XElement element, XName name) {
			string value = (string)element.Attribute(name);
			return value == null ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
		}
		static void SetDouble(XElement element, XName name, double value) {
			element.SetAttributeValue(name, Math.Round(value, 2).ToString(CultureInfo.InvariantCulture));
		}
		static double[] GetMargins(XElement page) {
			return ((string)page.Attribute(Design("PageMargins")) ?? "0,0,0,0").Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}
		static IEnumerable<XElement> GetBands(XElement page) {
			return page.Elements().Where(e => (string)e.Attribute(Design("BrickOwnerType")) == "Band");
		}
		static XElement FindBand(XElement page, string typeName) {
			return GetBands(page).FirstOrDefault(e => (string)e.Attribute(Design("XRControlTypeName")) == ControlTypePrefix + typeName);
		}
		static XElement FindControl(XElement page, string name) {
			XElement element = page.DescendantsAndSelf().FirstOrDefault(e => (string)e.Attribute(Design("Name")) == name);
			if(element == null)
				throw new FaultException(string.Format("Control '{0}' is not found.", name));
			return element;
		}
		DesignSession GetSession(ReportSessionId reportId) {
			DesignSession session;
			if(reportId == null || !sessions.TryGetValue(reportId, out session))
				throw new FaultException(string.Format("Design session '{0}' is not found.", reportId == null ? null : reportId.Value));
			return session;
		}
		string GetWatermarkPath(string reportName) {
			return Path.Combine(reportsFolder, reportName + ".watermark");
		}
		/// <summary>
		/// The page settings of a page: its size (landscape when wider than high) and margins, as
		/// the data contract XML the designer reads.
		/// </summary>
		static byte[] SerializePageSettings(XElement page) {
			double width = GetDouble(page, "Width"), height = GetDouble(page, "Height");
			double[] margins = GetMargins(page);
			XtraPageSettingsBase settings = new XtraPageSettingsBase { PaperWidth = (float)Math.Min(width, height), PaperHeight = (float)Math.Max(width, height), Landscape = width > height };
			settings.MarginsF.Left = (float)margins[0];
			settings.MarginsF.Top = (float)margins[1];
			settings.MarginsF.Right = (float)margins[2];
			settings.MarginsF.Bottom = (float)margins[3];
			using(MemoryStream stream = new MemoryStream()) {
				new DataContractSerializer(typeof(XtraPageSettingsBase)).WriteObject(stream, settings);
				return stream.ToArray();
			}
		}
		XElement GetDataSourceSchema(DataSourceId dataSourceId) {
			XElement dataSource = XElement.Load(Path.Combine(reportsFolder, "schema.xml")).Elements("DataSource")
				.FirstOrDefault(e => dataSourceId != null && (string)e.Attribute("Id") == dataSourceId.Value);
			if(dataSource == null)
				throw new FaultException(string.Format("Data source '{0}' is not found.", dataSourceId == null ? null : dataSourceId.Value));
			return dataSource;
		}
		/// <summary>
		/// The properties of a data member: a data source's tables (lists) for an empty member, a
		/// table's fields for a table name, none for a field ("Table.Field").
		/// </summary>
		PropertyDescriptorProxy[] GetFieldListProperties(DataSourceId dataSourceId, string dataMember) {
			XElement dataSource = GetDataSourceSchema(dataSourceId);
			if(string.IsNullOrEmpty(dataMember))
				return dataSource.Elements("Table").Select(t => new PropertyDescriptorProxy(TypeSpecifics.List) { Name = (string)t.Attribute("Name"), DisplayName = (string)t.Attribute("Name"), IsList = true }).ToArray();
			return dataSource.Elements("Table").Where(t => (string)t.Attribute("Name") == dataMember).Elements("Field")
				.Select(f => new PropertyDescriptorProxy((TypeSpecifics)Enum.Parse(typeof(TypeSpecifics), (string)f.Attribute("Specifics"))) { Name = (string)f.Attribute("Name"), DisplayName = (string)f.Attribute("Name") })
				.ToArray();
		}
		#endregion

		#region edit actions
		/// <summary>
		/// Applies edit actions to a page XAML element, then lays the bands out again: they are
		/// stacked from the top in their order, span the page between the left and right margins, and
		/// the margin bands give the top and bottom margins and margin offsets.
		/// </summary>
		public static void ApplyEditActions(XElement page, IEnumerable<EditActionBase> actions) {
			foreach(EditActionBase action in actions)
				ApplyEditAction(page, action);
			double[] margins = GetMargins(page);
			double y = 0;
			foreach(XElement band in GetBands(page)) {
				string typeName = (string)band.Attribute(Design("XRControlTypeName"));
				double height = GetDouble(band, "Height");
				SetDouble(band, "Canvas.Left", margins[0]);
				SetDouble(band, "Canvas.Top", y);
				SetDouble(band, "Width", Math.Max(0, GetDouble(page, "Width") - margins[0] - margins[2]));
				if(typeName == ControlTypePrefix + "TopMarginBand") {
					margins[1] = height;
					SetDouble(page, Design("TopMarginOffset"), y + height);
				} else if(typeName == ControlTypePrefix + "BottomMarginBand") {
					margins[3] = height;
					SetDouble(page, Design("BottomMarginOffset"), y);
				}
				y += height;
			}
			page.SetAttributeValue(Design("PageMargins"), string.Join(",", margins.Select(m => m.ToString(CultureInfo.InvariantCulture))));
		}
		static void ApplyEditAction(XElement page, EditActionBase action) {
			if(action is ChangePageSettingsAction) {
				XtraPageSettingsBase settings;
				using(MemoryStream stream = new MemoryStream(((ChangePageSettingsAction)action).SerializedPageData))
					settings = (XtraPageSettingsBase)new DataContractSerializer(typeof(XtraPageSettingsBase)).ReadObject(stream);
				SetDouble(page, "Width", settings.Landscape ? settings.PaperHeight : settings.PaperWidth);
				SetDouble(page, "Height", settings.Landscape ? settings.PaperWidth : settings.PaperHeight);
				SetMargins(page, settings.MarginsF.Left, settings.MarginsF.Top, settings.MarginsF.Right, settings.MarginsF.Bottom);
				return;
			}
			ChangeReportMarginsAction marginsAction = action as ChangeReportMarginsAction;
			if(marginsAction != null) {
				SetMargins(page, marginsAction.Left, marginsAction.Top, marginsAction.Right, marginsAction.Bottom);
				return;
			}
			DropFieldAction dropAction = action as DropFieldAction;
			if(dropAction != null) {
				DropField(page, dropAction);
				return;
			}
			if(action.ControlName == null)
				return;
			XElement control = FindControl(page, action.ControlName);
			bool isLabel = control.Name.LocalName == "TextBlock";
			// ChangeTextAlignmentAction's value is of a WPF type, which the service does not reference:
			// it is read by name.
			if(action.GetType().Name == "ChangeTextAlignmentAction" && isLabel)
				control.SetAttributeValue("TextAlignment", action.GetType().GetProperty("TextAlignment").GetValue(action, null).ToString());
			MoveControlAction moveAction = action as MoveControlAction;
			if(moveAction != null) {
				SetDouble(control, "Canvas.Left", GetDouble(control, "Canvas.Left") + moveAction.OffsetX);
				SetDouble(control, "Canvas.Top", GetDouble(control, "Canvas.Top") + moveAction.OffsetY);
			}
			ResizeControlAction resizeAction = action as ResizeControlAction;
			if(resizeAction != null) {
				SetDouble(control, "Canvas.Left", GetDouble(control, "Canvas.Left") + resizeAction.Left);
				SetDouble(control, "Canvas.Top", GetDouble(control, "Canvas.Top") + resizeAction.Top);
				SetDouble(control, "Width", Math.Max(0, GetDouble(control, "Width") + resizeAction.Right - resizeAction.Left));
				SetDouble(control, "Height", Math.Max(0, GetDouble(control, "Height") + resizeAction.Bottom - resizeAction.Top));
			}
			ChangeFontAction fontAction = action as ChangeFontAction;
			if(fontAction != null && isLabel) {
				if(!string.IsNullOrEmpty(fontAction.FontFamilyName))
					control.SetAttributeValue("FontFamily", fontAction.FontFamilyName);
				if(fontAction.FontSize.HasValue)
					SetDouble(control, "FontSize", fontAction.FontSize.Value);
				if(fontAction.FontStyle.HasValue) {
					int style = fontAction.FontStyle.Value;
					control.SetAttributeValue("FontWeight", (style & 1) != 0 ? "Bold" : null);
					control.SetAttributeValue("FontStyle", (style & 2) != 0 ? "Italic" : null);
					control.SetAttributeValue("TextDecorations", (style & 4) != 0 ? "Underline" : null);
				}
			}
			AssignPropertyAction propertyAction = action as AssignPropertyAction;
			if(propertyAction != null) {
				if(propertyAction.PropertyName == "BackColor")
					control.SetAttributeValue("Background", propertyAction.Value);
				else if(propertyAction.PropertyName == "ForeColor" && isLabel)
					control.SetAttributeValue("Foreground", propertyAction.Value);
				else if(propertyAction.PropertyName == "Text" && isLabel)
					control.SetAttributeValue("Text", propertyAction.Value);
			}
			AssignXRBindingAction bindingAction = action as AssignXRBindingAction;
			if(bindingAction != null) {
				XRBindingProxy binding = bindingAction.Binding;
				control.SetAttributeValue(Design("XRBinding"), binding == null ? null : binding.DataSource.Value + ";" + binding.DataMember);
				if(binding != null && isLabel)
					control.SetAttributeValue("Text", "[" + binding.DataMember.Split('.').Last() + "]");
			}
			ExecuteCommandAction commandAction = action as ExecuteCommandAction;
			if(commandAction != null && control.Parent != null && control.Parent != page)
				ExecuteCommand(control, commandAction);
			if(action is DeleteControlAction && control.Parent != null)
				control.Remove();
		}
		/// <summary>
		/// A layout or order command on the first control and those of the others named that share
		/// its parent. The aligns and sizes follow the first control (the toolbar's "Align Centers"
		/// and "Align Middles" are AlignVerticalCenter and AlignHorizontalCenter); the spacings take
		/// the controls in order of position, the first of them staying; the centring moves them as
		/// one group within the parent.
		/// </summary>
		static void ExecuteCommand(XElement first, ExecuteCommandAction action) {
			XElement parent = first.Parent;
			string[] names = (action.Parameters ?? new object[0]).OfType<string>().Concat(new[] { action.ControlName }).ToArray();
			List<XElement> controls = parent.Elements().Where(e => names.Contains((string)e.Attribute(Design("Name")))).ToList();
			switch(action) {
				case AlignLeftCommandAction _: Align(first, controls, "Canvas.Left", "Width", 0); break;
				case AlignVerticalCenterCommandAction _: Align(first, controls, "Canvas.Left", "Width", 0.5); break;
				case AlignRightCommandAction _: Align(first, controls, "Canvas.Left", "Width", 1); break;
				case AlignTopCommandAction _: Align(first, controls, "Canvas.Top", "Height", 0); break;
				case AlignHorizontalCenterCommandAction _: Align(first, controls, "Canvas.Top", "Height", 0.5); break;
				case AlignBottomCommandAction _: Align(first, controls, "Canvas.Top", "Height", 1); break;
				case AlignInWidthCommandAction _: Align(first, controls, "Width", "Width", 0); break;
				case AlignInHeightCommandAction _: Align(first, controls, "Height", "Height", 0); break;
				case AlignInSizeCommandAction _: Align(first, controls, "Width", "Width", 0); Align(first, controls, "Height", "Height", 0); break;
				case EqualSpacingHorizontallyCommandAction _: Space(controls, "Canvas.Left", "Width", (gap, equalGap) => equalGap); break;
				case IncreaseHorizontalSpacingCommandAction _: Space(controls, "Canvas.Left", "Width", (gap, equalGap) => gap + GridStep); break;
				case DecreaseHorizontalSpacingCommandAction _: Space(controls, "Canvas.Left", "Width", (gap, equalGap) => Math.Max(0, gap - GridStep)); break;
				case RemoveHorizontalSpacingCommandAction _: Space(controls, "Canvas.Left", "Width", (gap, equalGap) => 0); break;
				case EqualSpacingVerticallyCommandAction _: Space(controls, "Canvas.Top", "Height", (gap, equalGap) => equalGap); break;
				case IncreaseVerticalSpacingCommandAction _: Space(controls, "Canvas.Top", "Height", (gap, equalGap) => gap + GridStep); break;
				case DecreaseVerticalSpacingCommandAction _: Space(controls, "Canvas.Top", "Height", (gap, equalGap) => Math.Max(0, gap - GridStep)); break;
				case RemoveVerticalSpacingCommandAction _: Space(controls, "Canvas.Top", "Height", (gap, equalGap) => 0); break;
				case LayoutCenterHorizontallyCommandAction _: Center(parent, controls, "Canvas.Left", "Width"); break;
				case LayoutCenterVerticallyCommandAction _: Center(parent, controls, "Canvas.Top", "Height"); break;
				case BringToFrontCommandAction _: controls.ForEach(c => { c.Remove(); parent.Add(c); }); break;
				case SendToBackCommandAction _: controls.Reverse(); controls.ForEach(c => { c.Remove(); parent.AddFirst(c); }); break;
			}
		}
		/// <summary>
		/// Sets each control's value to the first one's, moved by k times the difference of their
		/// sizes: k = 0 lines up the starts (or, given a size as the value, copies that size), 0.5 the
		/// centres, 1 the ends.
		/// </summary>
		static void Align(XElement first, List<XElement> controls, string value, string size, double k) {
			foreach(XElement control in controls)
				SetDouble(control, value, GetDouble(first, value) + k * (GetDouble(first, size) - GetDouble(control, size)));
		}
		/// <summary>
		/// Places the controls, in order of position, one after another: each gap becomes newGap(the
		/// gap, the gap that spreads them evenly between the first start and the last end).
		/// </summary>
		static void Space(List<XElement> controls, string position, string size, Func<double, double, double> newGap) {
			XElement[] ordered = controls.OrderBy(c => GetDouble(c, position)).ToArray();
			double[] starts = ordered.Select(c => GetDouble(c, position)).ToArray(), sizes = ordered.Select(c => GetDouble(c, size)).ToArray();
			double equalGap = (starts.Last() + sizes.Last() - starts[0] - sizes.Sum()) / Math.Max(1, ordered.Length - 1);
			for(int i = 1; i < ordered.Length; i++)
				SetDouble(ordered[i], position, GetDouble(ordered[i - 1], position) + sizes[i - 1] + newGap(starts[i] - starts[i - 1] - sizes[i - 1], equalGap));
		}
		static void Center(XElement parent, List<XElement> controls, string position, string size) {
			double start = controls.Min(c => GetDouble(c, position)), end = controls.Max(c => GetDouble(c, position) + GetDouble(c, size));
			foreach(XElement control in controls)
				SetDouble(control, position, GetDouble(control, position) + (GetDouble(parent, size) - start - end) / 2);
		}
		/// <summary>
		/// The left and right margins are the page's; the top and bottom ones are the heights of the
		/// margin bands (the layout after the actions reads them back).
		/// </summary>
		static void SetMargins(XElement page, double left, double top, double right, double bottom) {
			double[] margins = GetMargins(page);
			page.SetAttributeValue(Design("PageMargins"), string.Join(",", new[] { left, margins[1], right, margins[3] }.Select(m => m.ToString(CultureInfo.InvariantCulture))));
			XElement topMarginBand = FindBand(page, "TopMarginBand"), bottomMarginBand = FindBand(page, "BottomMarginBand");
			if(topMarginBand != null)
				SetDouble(topMarginBand, "Height", top);
			if(bottomMarginBand != null)
				SetDouble(bottomMarginBand, "Height", bottom);
		}
		/// <summary>
		/// Adds a control per dropped field at the drop point: one label per cell field side by side
		/// when a list is dropped, else a picture for an image field and a label for any other.
		/// </summary>
		static void DropField(XElement page, DropFieldAction action) {
			XElement parent = FindControl(page, action.ParentName);
			FieldInfo[] fields = action.CellFieldInfos != null && action.CellFieldInfos.Length > 0 ? action.CellFieldInfos : new[] { action.FieldInfo };
			double left = action.Left;
			foreach(FieldInfo field in fields) {
				bool isPicture = field.Specifics == TypeSpecifics.Image && fields.Length == 1;
				string baseName = isPicture ? "pictureBox" : "label";
				int number = 1;
				while(page.DescendantsAndSelf().Any(e => (string)e.Attribute(Design("Name")) == baseName + number))
					number++;
				XNamespace ns = page.Name.Namespace;
				XElement control = isPicture
					? new XElement(ns + "Border", new XAttribute("BorderBrush", "#FF808080"), new XAttribute("BorderThickness", "1"),
						new XAttribute(Design("BrickOwnerType"), "Control"), new XAttribute(Design("XRControlTypeName"), ControlTypePrefix + "XRPictureBox"),
						new XAttribute(Design("HasImage"), "False"), new XAttribute(Design("IsImageEditable"), "True"))
					: new XElement(ns + "TextBlock", new XAttribute("Text", field.Binding == null ? baseName + number : "[" + field.Binding.DataMember.Split('.').Last() + "]"),
						new XAttribute("FontFamily", "Arial"), new XAttribute("FontSize", "13"), new XAttribute("Foreground", "#FF000000"), new XAttribute("Background", "#00FFFFFF"),
						new XAttribute(Design("BrickOwnerType"), "Label"), new XAttribute(Design("TextEditMode"), "Inplace"), new XAttribute(Design("XRControlTypeName"), ControlTypePrefix + "XRLabel"));
				SetDouble(control, "Canvas.Left", left);
				SetDouble(control, "Canvas.Top", action.Top);
				SetDouble(control, "Width", 100);
				SetDouble(control, "Height", isPicture ? 100 : 20);
				control.SetAttributeValue(Design("Name"), baseName + number);
				control.SetAttributeValue(Design("DetailPath"), (string)parent.Attribute(Design("DetailPath")));
				control.SetAttributeValue(Design("CanXRBindOnClient"), "True");
				if(field.Binding != null)
					control.SetAttributeValue(Design("XRBinding"), field.Binding.DataSource.Value + ";" + field.Binding.DataMember);
				parent.Add(control);
				left += 100;
			}
		}
		#endregion

		#region IAsyncReportDesignerService
		public IAsyncResult BeginStartDesign(string reportName, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					DesignSession session = new DesignSession { ReportName = reportName, Page = XElement.Load(GetReportPath(reportName)) };
					if(File.Exists(GetWatermarkPath(reportName)))
						session.Watermark = File.ReadAllBytes(GetWatermarkPath(reportName));
					ReportSessionId id = new ReportSessionId(NewId());
					sessions[id] = session;
					return new ReportDesignerPage { ReportSessionId = id, Xaml = session.Page.ToString(), Watermark = session.Watermark, PageData = SerializePageSettings(session.Page) };
				}
			}, callback, asyncState);
		}
		public ReportDesignerPage EndStartDesign(IAsyncResult ar) {
			return End<ReportDesignerPage>(ar);
		}
		public IAsyncResult BeginSaveReport(ReportSessionId reportId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					DesignSession session = GetSession(reportId);
					session.Page.Save(GetReportPath(session.ReportName));
					if(session.Watermark != null)
						File.WriteAllBytes(GetWatermarkPath(session.ReportName), session.Watermark);
				}
			}, callback, asyncState);
		}
		public void EndSaveReport(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginInvokeReportEditing(ReportSessionId reportId, EditActionBase[] editActions, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					DesignSession session = GetSession(reportId);
					foreach(AssignWatermarkAction action in editActions.OfType<AssignWatermarkAction>())
						session.Watermark = action.Watermark;
					foreach(ChangeImageAction action in editActions.OfType<ChangeImageAction>())
						ChangeImage(session, action);
					ApplyEditActions(session.Page, editActions.Where(a => !(a is AssignWatermarkAction)));
					return session.Page.ToString();
				}
			}, callback, asyncState);
		}
		public string EndInvokeReportEditing(IAsyncResult ar) {
			return End<string>(ar);
		}
		public IAsyncResult BeginClearReport(ReportSessionId reportId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					GetSession(reportId);
					sessions.Remove(reportId);
				}
			}, callback, asyncState);
		}
		public void EndClearReport(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginGetDataSourcesForFieldList(ReportSessionId reportId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					GetSession(reportId);
				return XElement.Load(Path.Combine(reportsFolder, "schema.xml")).Elements("DataSource")
					.Select(e => new DataSourceInformation { Id = new DataSourceId((string)e.Attribute("Id")), Specifics = TypeSpecifics.List }).ToArray();
			}, callback, asyncState);
		}
		public DataSourceInformation[] EndGetDataSourcesForFieldList(IAsyncResult ar) {
			return End<DataSourceInformation[]>(ar);
		}
		public IAsyncResult BeginGetDataSourceDisplayNameForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState) {
			return Complete(() => (string)GetDataSourceSchema(dataSourceId).Attribute("DisplayName"), callback, asyncState);
		}
		public string EndGetDataSourceDisplayNameForFieldList(IAsyncResult ar) {
			return End<string>(ar);
		}
		public IAsyncResult BeginGetItemPropertiesForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState) {
			return Complete(() => GetFieldListProperties(dataSourceId, dataMember), callback, asyncState);
		}
		public PropertyDescriptorProxy[] EndGetItemPropertiesForFieldList(IAsyncResult ar) {
			return End<PropertyDescriptorProxy[]>(ar);
		}
		public IAsyncResult BeginGetListItemPropertiesForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState) {
			return Complete(() => GetFieldListProperties(dataSourceId, dataMember), callback, asyncState);
		}
		public PropertyDescriptorProxy[] EndGetListItemPropertiesForFieldList(IAsyncResult ar) {
			return End<PropertyDescriptorProxy[]>(ar);
		}
		#endregion

		/// <summary>
		/// The picture is kept as the file &lt;reportName&gt;.&lt;controlName&gt;.image beside the report, and the
		/// picture control shows it through an Image child.
		/// </summary>
		void ChangeImage(DesignSession session, ChangeImageAction action) {
			XElement control = FindControl(session.Page, action.ControlName);
			string path = Path.GetFullPath(Path.Combine(reportsFolder, session.ReportName + "." + action.ControlName + ".image"));
			File.WriteAllBytes(path, action.Image);
			control.SetAttributeValue(Design("HasImage"), "True");
			control.RemoveNodes();
			control.Add(new XElement(session.Page.Name.Namespace + "Image", new XAttribute("Source", new Uri(path).AbsoluteUri), new XAttribute("Stretch", "Uniform")));
		}
		class DesignSession {
			public string ReportName;
			public XElement Page;
			public byte[] Watermark;
		}
	}
}
