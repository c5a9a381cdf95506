using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Reads the design values of page-content elements. The font and colour properties are the
	/// shared ones that TextBlock, Control, Border and Panel all own.
	/// </summary>
	public static class DesignElementExtensions {
		public static TextEditMode GetTextEditMode(this FrameworkElement element) {
			return DesignProperties.GetTextEditMode(element);
		}
		public static string GetFontFamilyName(this FrameworkElement element) {
			// Source is the family string as it was given, which can be a comma-separated fallback
			// list.
			return ((FontFamily)element.GetValue(TextElement.FontFamilyProperty)).Source;
		}
		public static double GetFontSize(this FrameworkElement element) {
			return (double)element.GetValue(TextElement.FontSizeProperty);
		}
		public static Color GetBackColor(this FrameworkElement element) {
			// Only a SolidColorBrush gives its colour; a gradient, image or unset background reads
			// as Transparent.
			return GetColor(element.GetValue(Panel.BackgroundProperty), Colors.Transparent);
		}
		public static Color GetForeColor(this FrameworkElement element) {
			// A foreground that is not a solid brush reads as Black.
			return GetColor(element.GetValue(TextElement.ForegroundProperty), Colors.Black);
		}
		public static string GetDesignName(this FrameworkElement element) {
			return DesignProperties.GetName(element);
		}
		public static string GetDetailPath(this FrameworkElement element) {
			return DesignProperties.GetDetailPath(element);
		}
		public static MarginsF GetPageMargins(this FrameworkElement element) {
			Thickness margins = DesignProperties.GetPageMargins(element);
			// Thickness holds doubles, so each side is narrowed to float and may lose precision.
			return new MarginsF { Left = (float)margins.Left, Top = (float)margins.Top, Right = (float)margins.Right, Bottom = (float)margins.Bottom };
		}
		static Color GetColor(object brush, Color defaultColor) {
			SolidColorBrush solidBrush = brush as SolidColorBrush;
			return solidBrush != null ? solidBrush.Color : defaultColor;
		}
	}
}
