using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Placeholder shown inside a picture that has no image: a hatched, outlined area.
	/// </summary>
	public class EmptyImageControl : Border {
		public EmptyImageControl() {
			Background = BrushHelper.CreateHatchBrush(Orientation.Horizontal, 4d, 1d, Colors.LightGray);
			BorderBrush = Brushes.Gray;
			BorderThickness = new Thickness(1d);
		}
	}
}
