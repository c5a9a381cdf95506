using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// A report element found by hit testing.
	/// </summary>
	public class HotArea {
		public HotArea(FrameworkElement element) {
			Element = element;
		}
		public HotArea(FrameworkElement element, Rect bounds)
			: this(element) {
			Bounds = bounds;
		}
		public FrameworkElement Element { get; private set; }
		/// <summary>
		/// The element's bounds in page-content coordinates.
		/// </summary>
		public Rect Bounds { get; private set; }
	}
}
