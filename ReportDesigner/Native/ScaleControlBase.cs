/*
 * Base class for scale controls that exposes a ViewInfo dependency property. Each time the
 * property changes, the callback copies the new value into DataContext, so bindings in derived
 * controls' XAML resolve against that ScaleViewInfo.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class ScaleControlBase : UserControl {
		public ScaleViewInfo ViewInfo {
			get { return (ScaleViewInfo)GetValue(ViewInfoProperty); }
			set { SetValue(ViewInfoProperty, value); }
		}
		public static readonly DependencyProperty ViewInfoProperty =
			DependencyProperty.Register("ViewInfo", typeof(ScaleViewInfo), typeof(ScaleControlBase), 
			new PropertyMetadata(null, OnViewInfoChanged));
		static void OnViewInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ScaleControlBase ctrl = (ScaleControlBase)sender;
				ctrl.DataContext = e.NewValue;
		}
	}
}
