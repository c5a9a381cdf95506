// Stand-in for the outside WPF control library's DevExpress.Xpf.Core.Native namespace: visual and
// logical tree walks and the render offset helper.
using System;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native {
	public static class LayoutHelper {
		/// <summary>
		/// The first element from child upwards (child included) that matches, or null.
		/// </summary>
		public static DependencyObject FindLayoutOrVisualParentObject(DependencyObject child, Predicate<FrameworkElement> predicate) {
			for(DependencyObject current = child; current != null; current = GetParent(current)) {
				FrameworkElement element = current as FrameworkElement;
				if(element != null && predicate(element))
					return element;
			}
			return null;
		}
		/// <summary>
		/// Depth-first search of the visual tree under root (root included).
		/// </summary>
		public static FrameworkElement FindElement(FrameworkElement root, Predicate<FrameworkElement> predicate) {
			FrameworkElement result = null;
			ForEachElementCore(root, x => {
				if(predicate(x))
					result = x;
				return result == null;
			});
			return result;
		}
		/// <summary>
		/// Calls the action for root and every FrameworkElement of the visual tree under it.
		/// </summary>
		public static void ForEachElement(FrameworkElement root, Action<FrameworkElement> action) {
			ForEachElementCore(root, x => {
				action(x);
				return true;
			});
		}
		/// <summary>
		/// True when element is root or lies under it in the visual or logical tree.
		/// </summary>
		public static bool IsChildElement(DependencyObject root, DependencyObject element) {
			for(DependencyObject current = element; current != null; current = GetParent(current)) {
				if(current == root)
					return true;
			}
			return false;
		}
		static bool ForEachElementCore(DependencyObject node, Func<FrameworkElement, bool> visit) {
			FrameworkElement element = node as FrameworkElement;
			if(element != null && !visit(element))
				return false;
			if(!(node is Visual))
				return true;
			for(int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++) {
				if(!ForEachElementCore(VisualTreeHelper.GetChild(node, i), visit))
					return false;
			}
			return true;
		}
		static DependencyObject GetParent(DependencyObject node) {
			DependencyObject parent = node is Visual ? VisualTreeHelper.GetParent(node) : null;
			return parent ?? LogicalTreeHelper.GetParent(node);
		}
	}
	public static class RenderOffsetHelper {
		/// <summary>
		/// How far the element's origin lies from the nearest whole pixel of relativeTo; adding it
		/// to a coordinate inside the element puts that coordinate on a pixel boundary.
		/// </summary>
		public static Point GetCorrectedRenderOffset(FrameworkElement element, UIElement relativeTo) {
			Point origin = element.TranslatePoint(new Point(), relativeTo);
			return new Point(Math.Round(origin.X) - origin.X, Math.Round(origin.Y) - origin.Y);
		}
	}
}
