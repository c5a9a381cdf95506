using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Turns mouse input on the page into selection, move and resize.
	/// </summary>
	public interface IHitTestHandler {
		void HandleMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source);
		void HandleMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source);
		void HandleMouseMove(MouseEventArgs e, FrameworkElement source);
	}
}
