/*
 * A content control drawn by the theme's default style for its own type, which the static
 * constructor sets as its style key. IsPageShadowVisible defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// The border, background and shadow around the page in a ScrollablePageView.
	/// </summary>
	public class PageBorderControl : ContentControl {
		public static readonly DependencyProperty IsPageShadowVisibleProperty =
			DependencyProperty.Register("IsPageShadowVisible", typeof(bool), typeof(PageBorderControl), new PropertyMetadata(true));
		static PageBorderControl() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(PageBorderControl), new FrameworkPropertyMetadata(typeof(PageBorderControl)));
		}
		public bool IsPageShadowVisible {
			get { return (bool)GetValue(IsPageShadowVisibleProperty); }
			set { SetValue(IsPageShadowVisibleProperty, value); }
		}
	}
}
