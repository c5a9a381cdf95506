/*
 * Vertical guide mark control whose markup loads in InitializeComponent. Its ViewInfo dependency
 * property is copied into DataContext on every change, so the XAML binds against the
 * GuideMarkViewInfo.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public partial class VerticalGuideMarkControl : UserControl {
		public GuideMarkViewInfo ViewInfo {
			get { return (GuideMarkViewInfo)GetValue(ViewInfoProperty); }
			set { SetValue(ViewInfoProperty, value); }
		}
		public static readonly DependencyProperty ViewInfoProperty =
			DependencyProperty.Register("ViewInfo", typeof(GuideMarkViewInfo), typeof(VerticalGuideMarkControl), 
			new PropertyMetadata(null, OnViewInfoChanged));
		/// <summary>
		/// The callback runs only when the value actually changes, and assigning null sets the
		/// DataContext to null.
		/// </summary>
		static void OnViewInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			VerticalGuideMarkControl ctrl = (VerticalGuideMarkControl)sender;
			ctrl.DataContext = e.NewValue;
		}
		public VerticalGuideMarkControl() {
			InitializeComponent();
		}
	}
}
