// Stand-in for the outside printing engine (namespaces DevExpress.XtraPrinting, .Native, .Drawing).
// It renders nothing: a printing system holds its document's pages as page XAML strings, saves and
// loads them in a plain XML form, and keeps page settings that raise PageSettingsChanged when a value
// changes. Export options are plain data contracts; no real PDF or HTML writer is behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraPrinting {
	public enum BrickOwnerType { Report, Band, Control, Label }
	public enum ExportFormat { Pdf, Html }
	public enum ExportOptionKind { }
	public class Page { }
	public class VisualBrick { }
	public class PrintPreviewOptions { }
	public class Document {
		internal Document(PrintingSystemBase printingSystem) {
			PrintingSystem = printingSystem;
		}
		public PrintingSystemBase PrintingSystem { get; private set; }
	}
	public class PrintingSystemBase {
		readonly List<string> pages = new List<string>();
		readonly XtraPageSettingsBase pageSettings = new XtraPageSettingsBase();
		public PrintingSystemBase() {
			Document = new Document(this);
			pageSettings.Changed += (s, e) => {
				if(PageSettingsChanged != null)
					PageSettingsChanged(this, EventArgs.Empty);
			};
		}
		public event EventHandler PageSettingsChanged;
		public Document Document { get; private set; }
		/// <summary>
		/// The document's pages, each a page's XAML.
		/// </summary>
		public List<string> Pages { get { return pages; } }
		public XtraPageSettingsBase PageSettings { get { return pageSettings; } }
		/// <summary>
		/// Writes the pages as &lt;Document&gt;&lt;Page&gt;xaml&lt;/Page&gt;...&lt;/Document&gt;.
		/// </summary>
		public void SaveDocument(Stream stream) {
			new XElement("Document", pages.Select(page => new XElement("Page", page))).Save(stream);
		}
		/// <summary>
		/// Replaces the pages with those of a stream written by SaveDocument.
		/// </summary>
		public void LoadDocument(Stream stream) {
			pages.Clear();
			pages.AddRange(XElement.Load(stream).Elements("Page").Select(page => page.Value));
		}
	}
	/// <summary>
	/// Page settings in pixels at 96 dpi. PaperWidth and PaperHeight are the portrait size.
	/// </summary>
	[DataContract]
	public class XtraPageSettingsBase {
		[DataMember]
		float paperWidth = 816;
		[DataMember]
		float paperHeight = 1056;
		[DataMember]
		bool landscape;
		[DataMember]
		MarginsF margins;
		public XtraPageSettingsBase() {
			MarginsF = new MarginsF(96, 96, 96, 96);
		}
		internal event EventHandler Changed;
		public float PaperWidth { get { return paperWidth; } set { Set(ref paperWidth, value); } }
		public float PaperHeight { get { return paperHeight; } set { Set(ref paperHeight, value); } }
		public bool Landscape {
			get { return landscape; }
			set {
				if(landscape == value)
					return;
				landscape = value;
				RaiseChanged();
			}
		}
		public MarginsF MarginsF {
			get { return margins; }
			private set {
				margins = value;
				margins.Changed += (s, e) => RaiseChanged();
			}
		}
		/// <summary>
		/// Copies all values; Changed is raised once at the end when any of them changed.
		/// </summary>
		public void Assign(XtraPageSettingsBase source) {
			EventHandler changed = Changed;
			bool isChanged = false;
			Changed = (s, e) => isChanged = true;
			PaperWidth = source.PaperWidth;
			PaperHeight = source.PaperHeight;
			Landscape = source.Landscape;
			MarginsF.Left = source.MarginsF.Left;
			MarginsF.Top = source.MarginsF.Top;
			MarginsF.Right = source.MarginsF.Right;
			MarginsF.Bottom = source.MarginsF.Bottom;
			Changed = changed;
			if(isChanged)
				RaiseChanged();
		}
		void Set(ref float field, float value) {
			if(field == value)
				return;
			field = value;
			RaiseChanged();
		}
		void RaiseChanged() {
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
	[DataContract]
	public abstract class ExportOptionsBase {
		internal abstract ExportFormat Format { get; }
	}
	[DataContract]
	public class PdfExportOptions : ExportOptionsBase {
		internal override ExportFormat Format { get { return ExportFormat.Pdf; } }
		[DataMember]
		public string Author { get; set; }
	}
	[DataContract]
	public class HtmlExportOptions : ExportOptionsBase {
		internal override ExportFormat Format { get { return ExportFormat.Html; } }
		[DataMember]
		public string Title { get; set; }
	}
}
namespace DevExpress.XtraPrinting.Native {
	public class AvailableExportModes { }
	public class ExportOptionContext { }
	[DataContract]
	public class MarginsF {
		[DataMember]
		float left;
		[DataMember]
		float top;
		[DataMember]
		float right;
		[DataMember]
		float bottom;
		public MarginsF() {
		}
		public MarginsF(float left, float top, float right, float bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}
		internal event EventHandler Changed;
		public float Left { get { return left; } set { Set(ref left, value); } }
		public float Top { get { return top; } set { Set(ref top, value); } }
		public float Right { get { return right; } set { Set(ref right, value); } }
		public float Bottom { get { return bottom; } set { Set(ref bottom, value); } }
		void Set(ref float field, float value) {
			if(field == value)
				return;
			field = value;
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
	public static class ExportOptionsExtensions {
		public static ExportFormat GetFormat(this ExportOptionsBase options) {
			return options.Format;
		}
		public static byte[] SerializeExportOptions(this ExportOptionsBase options) {
			using(MemoryStream stream = new MemoryStream()) {
				new DataContractSerializer(options.GetType()).WriteObject(stream, options);
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Reads options written by SerializeExportOptions for the given format.
		/// </summary>
		public static ExportOptionsBase DeserializeExportOptions(ExportFormat format, byte[] data) {
			Type type = format == ExportFormat.Pdf ? typeof(PdfExportOptions) : typeof(HtmlExportOptions);
			using(MemoryStream stream = new MemoryStream(data))
				return (ExportOptionsBase)new DataContractSerializer(type).ReadObject(stream);
		}
	}
}
namespace DevExpress.XtraPrinting.Drawing {
	public static class FontManager {
		/// <summary>
		/// The family names of the fonts installed on the machine.
		/// </summary>
		public static IEnumerable<string> GetFontFamilyNames() {
			return System.Drawing.FontFamily.Families.Select(family => family.Name);
		}
		public static IEnumerable<int> GetPredefinedFontSizes() {
			return new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
		}
	}
}
