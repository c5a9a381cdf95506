using System.IO;
using System.Runtime.Serialization;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// A page watermark: a text, a picture, or both. It travels as DataContractSerializer XML.
	/// </summary>
	[DataContract]
	public class WatermarkProxy {
		public WatermarkProxy() {
			FontName = "Verdana";
			FontSize = 36;
			ForeColor = "#FF000000";
			PageRange = string.Empty;
		}
		[DataMember]
		public string Text { get; set; }
		/// <summary>
		/// The text colour as "#AARRGGBB".
		/// </summary>
		[DataMember]
		public string ForeColor { get; set; }
		[DataMember]
		public string FontName { get; set; }
		[DataMember]
		public float FontSize { get; set; }
		[DataMember]
		public bool FontBold { get; set; }
		[DataMember]
		public bool FontItalic { get; set; }
		/// <summary>
		/// The picture file's bytes, or null.
		/// </summary>
		[DataMember]
		public byte[] Image { get; set; }
		/// <summary>
		/// 0 (opaque) to 255 (invisible), for the text and the picture.
		/// </summary>
		[DataMember]
		public int Transparency { get; set; }
		[DataMember]
		public bool ShowBehind { get; set; }
		/// <summary>
		/// The pages that get the watermark, such as "1,3-5"; empty means all pages.
		/// </summary>
		[DataMember]
		public string PageRange { get; set; }
		public void SaveToStream(Stream stream) {
			new DataContractSerializer(typeof(WatermarkProxy)).WriteObject(stream, this);
		}
		public void RestoreFromStream(Stream stream) {
			WatermarkProxy source = (WatermarkProxy)new DataContractSerializer(typeof(WatermarkProxy)).ReadObject(stream);
			Text = source.Text;
			ForeColor = source.ForeColor;
			FontName = source.FontName;
			FontSize = source.FontSize;
			FontBold = source.FontBold;
			FontItalic = source.FontItalic;
			Image = source.Image;
			Transparency = source.Transparency;
			ShowBehind = source.ShowBehind;
			PageRange = source.PageRange;
		}
	}
}
