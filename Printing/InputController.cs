using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// Passes the preview mouse input of a page view on to the model; the keys that reach the page
	/// view are left to a derived controller.
	/// </summary>
	public class InputController {
		public IPreviewModel Model { get; set; }
		public virtual void HandlePreviewMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source) {
			if(Model != null)
				Model.HandlePreviewMouseLeftButtonDown(e, source);
		}
		public virtual void HandlePreviewMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source) {
			if(Model != null)
				Model.HandlePreviewMouseLeftButtonUp(e, source);
		}
		public virtual void HandlePreviewMouseMove(MouseEventArgs e, FrameworkElement source) {
			if(Model != null)
				Model.HandlePreviewMouseMove(e, source);
		}
		public virtual void HandleKeyDown(KeyEventArgs e, FrameworkElement source) {
		}
	}
}
