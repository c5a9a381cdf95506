// Stand-in for the outside editors library's popup helper: passes every left click made in the
// window that hosts an element to a handler, so a popup can close on a click outside it.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors.Helpers {
	public static class PopupWindowHelper {
		/// <summary>
		/// The handler is attached to the element's root visual while the element is loaded, and
		/// sees clicks that other handlers have handled too.
		/// </summary>
		public static void Subscribe(UIElement element, MouseButtonEventHandler handler) {
			UIElement root = null;
			var frameworkElement = element as FrameworkElement;
			if(frameworkElement == null)
				return;
			frameworkElement.Loaded += (s, e) => {
				if(root != null)
					root.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, handler);
				root = GetRoot(element);
				root.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, handler, true);
			};
			frameworkElement.Unloaded += (s, e) => {
				if(root != null)
					root.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, handler);
				root = null;
			};
		}
		static UIElement GetRoot(UIElement element) {
			UIElement root = element;
			for(DependencyObject parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
				if(parent is UIElement)
					root = (UIElement)parent;
			return root;
		}
	}
}
