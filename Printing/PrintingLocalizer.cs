/*
 * Maps string ids to fixed English text through a dictionary that is filled once at type
 * initialization and never changed afterwards. GetString is the only way in: a table hit returns
 * the text, and a miss returns the id's ToString, so callers always receive a non-null string.
 */
using System.Collections.Generic;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// English strings of the PrintingStringId values the library shows; any other id gives its name.
	/// </summary>
	public static class PrintingLocalizer {
		/// <summary>
		/// One entry per id. A duplicate key in this initializer would throw during type
		/// initialization, and every later GetString call would then fail.
		/// </summary>
		static readonly Dictionary<PrintingStringId, string> strings = new Dictionary<PrintingStringId, string> {
			{ PrintingStringId.OK, "OK" },
			{ PrintingStringId.Cancel, "Cancel" },
			{ PrintingStringId.Error, "Error" },
			{ PrintingStringId.PreviewCaption, "Preview" },
			{ PrintingStringId.DefaultPrintJobDescription, "Document" },
			{ PrintingStringId.ExportFile, "Export Document" },
			{ PrintingStringId.WatermarkTitle, "Watermark" },
			{ PrintingStringId.TextWatermarkTitle, "Text Watermark" },
			{ PrintingStringId.PictureWatermarkTitle, "Picture Watermark" },
			{ PrintingStringId.WatermarkText, "Text:" },
			{ PrintingStringId.WatermarkTextColor, "Color:" },
			{ PrintingStringId.WatermarkFontName, "Font:" },
			{ PrintingStringId.WatermarkFontSize, "Size:" },
			{ PrintingStringId.WatermarkFontBold, "Bold" },
			{ PrintingStringId.WatermarkFontItalic, "Italic" },
			{ PrintingStringId.WatermarkPositionBehind, "Behind" },
			{ PrintingStringId.WatermarkPageRange, "Pages:" },
			{ PrintingStringId.WatermarkLoadImage, "Load Image..." },
			{ PrintingStringId.WatermarkTransparency, "Transparency:" },
			{ PrintingStringId.WatermarkClearAll, "Clear All" },
			{ PrintingStringId.WatermarkImageLoadError, "The file is not an image." },
			{ PrintingStringId.PageSetupWindowTitle, "Page Setup" },
			{ PrintingStringId.PageSetupPaperSize, "Paper size:" },
			{ PrintingStringId.PageSetupOrientationPortrait, "Portrait" },
			{ PrintingStringId.PageSetupOrientationLandscape, "Landscape" },
			{ PrintingStringId.PageSetupMarginsCaptionFormat, "Margins ({0})" },
			{ PrintingStringId.PageSetupInches, "inches" },
			{ PrintingStringId.PageSetupMarginsLeft, "Left:" },
			{ PrintingStringId.PageSetupMarginsTop, "Top:" },
			{ PrintingStringId.PageSetupMarginsRight, "Right:" },
			{ PrintingStringId.PageSetupMarginsBottom, "Bottom:" },
		};
		public static string GetString(PrintingStringId id) {
			string value;
			// Example: PageSetupMarginsCaptionFormat returns "Margins ({0})", which a caller fills
			// in with string.Format. An id missing from the table comes back as its enum name, and
			// a value outside the enum comes back as its number.
			return strings.TryGetValue(id, out value) ? value : id.ToString();
		}
	}
}
