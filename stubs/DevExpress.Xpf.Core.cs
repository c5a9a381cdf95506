// Stand-in for the outside WPF control library's DevExpress.Xpf.Core namespace: the element and
// tree-view extension helpers, a plain wait indicator, ValueChangedEventArgs and an empty
// read-only dictionary.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core {
	public static class FrameworkElementExtensions {
		/// <summary>
		/// True once the element is loaded and connected to a presentation source.
		/// </summary>
		public static bool IsReallyLoaded(this FrameworkElement element) {
			return element.IsLoaded && PresentationSource.FromVisual(element) != null;
		}
		/// <summary>
		/// Detaches the element from the panel, decorator or content host that holds it.
		/// </summary>
		public static void RemoveFromVisualTree(this FrameworkElement element) {
			DependencyObject parent = element.Parent ?? VisualTreeHelper.GetParent(element);
			if(parent is Panel)
				((Panel)parent).Children.Remove(element);
			else if(parent is Decorator)
				((Decorator)parent).Child = null;
			else if(parent is ContentControl)
				((ContentControl)parent).Content = null;
			else if(parent is ContentPresenter)
				((ContentPresenter)parent).Content = null;
		}
		public static Rect GetBounds(this FrameworkElement element, FrameworkElement relativeTo) {
			return element.TransformToVisual(relativeTo).TransformBounds(new Rect(element.RenderSize));
		}
		/// <summary>
		/// The element's bounds in its own coordinates.
		/// </summary>
		public static Rect GetBounds(this FrameworkElement element) {
			return new Rect(element.RenderSize);
		}
		/// <summary>
		/// The bounds relative to relativeTo; with clip, only the part inside relativeTo.
		/// </summary>
		public static Rect GetVisualBounds(this FrameworkElement element, FrameworkElement relativeTo, bool clip) {
			Rect bounds = element.GetBounds(relativeTo);
			if(clip) {
				bounds.Intersect(new Rect(relativeTo.RenderSize));
				if(bounds.IsEmpty)
					bounds = new Rect();
			}
			return bounds;
		}
	}
	public static class TreeViewExtensions {
		public static TreeViewItem FindSelectedItem(this TreeView treeView) {
			return treeView.FindItem(x => x.IsSelected);
		}
		/// <summary>
		/// Depth-first search of the tree's items (generated containers or TreeViewItems added directly).
		/// </summary>
		public static TreeViewItem FindItem(this TreeView treeView, Predicate<TreeViewItem> predicate) {
			return FindItem((ItemsControl)treeView, predicate);
		}
		static TreeViewItem FindItem(ItemsControl itemsControl, Predicate<TreeViewItem> predicate) {
			foreach(object item in itemsControl.Items) {
				TreeViewItem treeViewItem = item as TreeViewItem ?? itemsControl.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				if(treeViewItem == null)
					continue;
				if(predicate(treeViewItem))
					return treeViewItem;
				TreeViewItem result = FindItem(treeViewItem, predicate);
				if(result != null)
					return result;
			}
			return null;
		}
	}
	public class ValueChangedEventArgs<T> : EventArgs {
		public T NewValue { get; private set; }
		public ValueChangedEventArgs(T oldValue, T newValue) {
			NewValue = newValue;
		}
	}
	/// <summary>
	/// Plain wait indicator: a "please wait" text shown while DeferedVisibility is true.
	/// </summary>
	public class WaitIndicator : ContentControl {
		public static readonly DependencyProperty DeferedVisibilityProperty =
			DependencyProperty.Register("DeferedVisibility", typeof(bool), typeof(WaitIndicator), new PropertyMetadata(false, (d, e) => ((WaitIndicator)d).UpdateVisibility()));
		public WaitIndicator() {
			Content = "Please wait...";
			HorizontalAlignment = HorizontalAlignment.Center;
			VerticalAlignment = VerticalAlignment.Center;
			UpdateVisibility();
		}
		public bool DeferedVisibility {
			get { return (bool)GetValue(DeferedVisibilityProperty); }
			set { SetValue(DeferedVisibilityProperty, value); }
		}
		void UpdateVisibility() {
			Visibility = DeferedVisibility ? Visibility.Visible : Visibility.Collapsed;
		}
	}
	public static class EmptyReadonlyDictionary<TKey, TValue> {
		static readonly IDictionary<TKey, TValue> instance = new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>());
		public static IDictionary<TKey, TValue> Instance { get { return instance; } }
	}
}
