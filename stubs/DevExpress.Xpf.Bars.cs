// Stand-in for the outside toolbar library's DevExpress.Xpf.Bars namespace: a plain toolbar whose
// button items raise one ItemClick event.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Bars {
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
	public class ItemClickEventArgs : RoutedEventArgs {
		public BarItem Item { get; private set; }
		public ItemClickEventArgs(BarItem item) {
			Item = item;
		}
	}
	/// <summary>
	/// A toolbar holding bar items; raises ItemClick when any of its items is clicked.
	/// </summary>
	public class BarManager : ToolBar {
		public event ItemClickEventHandler ItemClick;
		public BarManager() {
			AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnClick));
		}
		void OnClick(object sender, RoutedEventArgs e) {
			BarItem item = e.OriginalSource as BarItem;
			if(item == null || ItemClick == null)
				return;
			ItemClickEventArgs args = new ItemClickEventArgs(item);
			ItemClick(this, args);
			e.Handled = args.Handled;
		}
	}
	public class BarItem : Button {
	}
	public class BarCheckItem : BarItem {
		/// <summary>
		/// A checked item is shown with a darker background.
		/// </summary>
		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new PropertyMetadata(false, (d, e) => {
				if(true.Equals(e.NewValue))
					((BarCheckItem)d).Background = SystemColors.ControlDarkBrush;
				else
					d.ClearValue(BackgroundProperty);
			}));
		public bool? IsChecked {
			get { return (bool?)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}
		protected override void OnClick() {
			IsChecked = IsChecked != true;
			base.OnClick();
		}
	}
}
