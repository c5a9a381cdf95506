/*
 * Scroll info for the designer page that allows the page to sit at negative coordinates. The page
 * position is stored here, and each change invalidates scrolling. The extent grows by the
 * off-screen part, and no transform is applied when the content fits the viewport.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Printing.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.ReportDesigner.Native {
	class DraggingSimpleScrollInfo : SimpleScrollInfo {
		Point pageWithMarginPosition;
		public DraggingSimpleScrollInfo(FrameworkElement scrollablePageView, IPreviewModel model, Thickness pageMargin)
			: base(scrollablePageView, model, pageMargin) {
		}
		public override double ExtentWidth {
			// Example: X = -100, viewport 800 and view width 600 give an extent of 900; X = 50
			// with width 600 gives 650.
			get { return PageWithMarginPosition.X >= 0 ? PageWithMarginPosition.X + ScrollablePageViewWidth : Math.Abs(PageWithMarginPosition.X) + Math.Max(ViewportWidth, ScrollablePageViewWidth); }
		}
		public override double ExtentHeight {
			get { return PageWithMarginPosition.Y >= 0 ? PageWithMarginPosition.Y + ScrollablePageViewHeight : Math.Abs(PageWithMarginPosition.Y) + Math.Max(ViewportHeight, ScrollablePageViewHeight); }
		}
		public override Point PageWithMarginPosition {
			get { return pageWithMarginPosition; }
			set {
				pageWithMarginPosition = value;
				InvalidateScrollInfo();
			}
		}
		/// <summary>
		/// Content is shifted by the negative scroll offset only when horizontal scrolling is
		/// possible; GetTransformY does the same vertically.
		/// </summary>
		public override double GetTransformX() {
			return ExtentWidth > ViewportWidth ? -HorizontalOffset : 0;
		}
		public override double GetTransformY() {
			return ExtentHeight > ViewportHeight ? -VerticalOffset : 0;
		}
	}
}
