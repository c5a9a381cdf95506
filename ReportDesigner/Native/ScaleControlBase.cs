using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core.WPFCompatibility;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class ScaleControlBase : UserControl {
		public ScaleViewInfo ViewInfo {
			get { return (ScaleViewInfo)GetValue(ViewInfoProperty); }
			set { SetValue(ViewInfoProperty, value); }
		}
		public static readonly DependencyProperty ViewInfoProperty =
			DependencyPropertyManager.Register("ViewInfo", typeof(ScaleViewInfo), typeof(ScaleControlBase), 
			new SLPropertyMetadata(null, OnViewInfoChanged));
		/// <summary>
		/// Each new ScaleViewInfo becomes the DataContext, so the derived scale templates bind to
		/// its Source ticks without a path prefix.
		/// </summary>
		static void OnViewInfoChanged(DependencyObject sender, SLDependencyPropertyChangedEventArgs e) {
			ScaleControlBase ctrl = (ScaleControlBase)sender;
				ctrl.DataContext = e.NewValue;
		}
	}
}
