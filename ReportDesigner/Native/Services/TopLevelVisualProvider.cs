using System.Windows;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Services;

namespace DevExpress.Xpf.ReportDesigner.Native.Services {
	/// <summary>
	/// The top-level visual of the designer: the content of its window, or else the root of its
	/// visual tree.
	/// </summary>
	public class TopLevelVisualProvider : ITopLevelVisualProvider {
		readonly FrameworkElement root;
		public TopLevelVisualProvider(FrameworkElement root) {
			Guard.ArgumentNotNull(root, "root");
			this.root = root;
		}
		public UIElement GetTopLevelVisual() {
			Window window = Window.GetWindow(root);
			if(window != null && window.Content is UIElement)
				return (UIElement)window.Content;
			DependencyObject element = root;
			DependencyObject parent;
			while((parent = VisualTreeHelper.GetParent(element)) != null)
				element = parent;
			return (UIElement)element;
		}
	}
}
