// The report wizard contract of the stand-in report service: it lists the tables and views of the
// data source schema (schema.xml in the reports folder) and writes a new report file from the
// wizard's model.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Data.XtraReports.ServiceModel;
using DevExpress.Data.XtraReports.Wizard;

namespace DevExpress.XtraReports.Service {
	public partial class ReportService : IAsyncReportWizardService {
		XElement LoadSchema() {
			return XElement.Load(Path.Combine(reportsFolder, "schema.xml"));
		}
		/// <summary>
		/// The new report: a letter-size page with 96 px margins, the title label in the report header and
		/// one label per field of the chosen table in the detail band, side by side.
		/// </summary>
		static XElement CreateReport(string reportName, string title, string dataSourceId, XElement table) {
			XNamespace ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
			XNamespace d = DesignNamespace;
			Func<string, string, double, double, object[], XElement> band = (name, type, top, height, controls) =>
				new XElement(ns + "Canvas", new XAttribute("Canvas.Left", 96), new XAttribute("Canvas.Top", top), new XAttribute("Width", 624), new XAttribute("Height", height),
					new XAttribute(d + "DesignProperties.Name", name), new XAttribute(d + "DesignProperties.DetailPath", ""), new XAttribute(d + "DesignProperties.BrickOwnerType", "Band"),
					new XAttribute(d + "DesignProperties.XRControlTypeName", ControlTypePrefix + type), controls);
			Func<string, string, double, double, double, XElement> label = (name, text, left, width, fontSize) =>
				new XElement(ns + "TextBlock", new XAttribute("Canvas.Left", left), new XAttribute("Canvas.Top", 5), new XAttribute("Width", width), new XAttribute("Height", fontSize * 1.5),
					new XAttribute("Text", text), new XAttribute("FontFamily", "Arial"), new XAttribute("FontSize", fontSize), new XAttribute("Foreground", "#FF000000"), new XAttribute("Background", "#00FFFFFF"),
					new XAttribute(d + "DesignProperties.Name", name), new XAttribute(d + "DesignProperties.DetailPath", ""), new XAttribute(d + "DesignProperties.BrickOwnerType", "Label"),
					new XAttribute(d + "DesignProperties.TextEditMode", "Inplace"), new XAttribute(d + "DesignProperties.XRControlTypeName", "DevExpress.XtraReports.UI.XRLabel"),
					new XAttribute(d + "DesignProperties.CanXRBindOnClient", "True"));
			string[] fields = table.Elements("Field").Select(x => (string)x.Attribute("Name")).ToArray();
			double fieldWidth = fields.Length == 0 ? 0 : 624.0 / fields.Length;
			return new XElement(ns + "Canvas", new XAttribute(XNamespace.Xmlns + "d", d), new XAttribute("Width", 816), new XAttribute("Height", 1056), new XAttribute("Background", "#FFFFFFFF"),
				new XAttribute(d + "DesignProperties.Name", reportName), new XAttribute(d + "DesignProperties.DetailPath", ""), new XAttribute(d + "DesignProperties.BrickOwnerType", "Report"),
				new XAttribute(d + "DesignProperties.XRControlTypeName", "DevExpress.XtraReports.UI.XtraReport"),
				new XAttribute(d + "DesignProperties.PageMargins", "96,96,96,96"), new XAttribute(d + "DesignProperties.TopMarginOffset", 96), new XAttribute(d + "DesignProperties.BottomMarginOffset", 186),
				band("topMarginBand1", "TopMarginBand", 0, 96, null),
				band("reportHeaderBand1", "ReportHeaderBand", 96, 60, new object[] { label("titleLabel", title, 0, 624, 24) }),
				band("detailBand1", "DetailBand", 156, 30, fields.Select((field, i) => {
					XElement fieldLabel = label("label" + (i + 1), "[" + field + "]", i * fieldWidth, fieldWidth, 13);
					fieldLabel.SetAttributeValue(d + "DesignProperties.XRBinding", dataSourceId + ";" + (string)table.Attribute("Name") + "." + field);
					return fieldLabel;
				}).ToArray()),
				band("bottomMarginBand1", "BottomMarginBand", 186, 96, null));
		}

		#region IAsyncReportWizardService
		/// <summary>
		/// Writes &lt;name&gt;.xaml, the name made of the title's letters and digits (else the table's name)
		/// and numbered when a report of that name exists.
		/// </summary>
		public IAsyncResult BeginAddNewReport(ReportModel model, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				// Of the model, only DataMemberName and Title are read here, and every field of
				// the table gets a label; the DevExpress service also applies the wizard's column,
				// layout and style choices.
				TableInfoName member = model.DataMemberName;
				XElement table = member == null ? null : LoadSchema().Elements("DataSource")
					.Where(x => (string)x.Attribute("Id") == member.DataSourceId)
					.Elements("Table").FirstOrDefault(x => (string)x.Attribute("Name") == member.Name);
				if(table == null)
					throw new FaultException("The report's data member is not found.");
				string title = string.IsNullOrEmpty(model.Title) ? member.Name : model.Title;
				string baseName = new string(title.Where(char.IsLetterOrDigit).ToArray());
				if(baseName.Length == 0)
					baseName = member.Name;
				lock(syncRoot) {
					string reportName = baseName;
					for(int i = 1; File.Exists(Path.Combine(reportsFolder, reportName + ".xaml")); i++)
						reportName = baseName + i.ToString(CultureInfo.InvariantCulture);
					File.WriteAllText(Path.Combine(reportsFolder, reportName + ".xaml"), CreateReport(reportName, title, member.DataSourceId, table).ToString());
					return reportName;
				}
			}, callback, asyncState);
		}
		public string EndAddNewReport(IAsyncResult ar) {
			return End<string>(ar);
		}
		public IAsyncResult BeginGetDataMembers(AsyncCallback callback, object asyncState) {
			return Complete(() => LoadSchema().Elements("DataSource").SelectMany(source => source.Elements("Table").Select(table => new TableInfo {
				Name = new TableInfoName { DataSourceId = (string)source.Attribute("Id"), Name = (string)table.Attribute("Name") },
				DisplayName = (string)table.Attribute("Name"),
				IsView = (bool)table.Attribute("IsView")
			})).ToArray(), callback, asyncState);
		}
		public TableInfo[] EndGetDataMembers(IAsyncResult ar) {
			return End<TableInfo[]>(ar);
		}
		#endregion
	}
}
