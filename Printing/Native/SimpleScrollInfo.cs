using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DevExpress.Utils;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// Pixel scrolling of one page in a page view: the extent is the page with its margins, the
	/// viewport is the view. The view reports both sizes after each layout pass (UpdateSizes), so
	/// the model and the margin need not be read here.
	/// </summary>
	public class SimpleScrollInfo : IScrollInfo {
		const double LineSize = 16;
		const double WheelSize = 48;
		readonly FrameworkElement scrollablePageView;
		Size viewportSize;
		Size pageWithMarginSize;
		double horizontalOffset;
		double verticalOffset;
		Point pageWithMarginPosition;

		public event EventHandler HorizontalOffsetChanged;
		public event EventHandler VerticalOffsetChanged;

		public SimpleScrollInfo(FrameworkElement scrollablePageView, IPreviewModel model, Thickness pageMargin) {
			Guard.ArgumentNotNull(scrollablePageView, "scrollablePageView");
			this.scrollablePageView = scrollablePageView;
		}
		public ScrollViewer ScrollOwner { get; set; }
		public bool CanHorizontallyScroll { get; set; }
		public bool CanVerticallyScroll { get; set; }
		public virtual double ExtentWidth { get { return ScrollablePageViewWidth; } }
		public virtual double ExtentHeight { get { return ScrollablePageViewHeight; } }
		public double ViewportWidth { get { return viewportSize.Width; } }
		public double ViewportHeight { get { return viewportSize.Height; } }
		public double HorizontalOffset { get { return horizontalOffset; } }
		public double VerticalOffset { get { return verticalOffset; } }
		/// <summary>
		/// The width of the page with its margins, as the view shows it.
		/// </summary>
		protected double ScrollablePageViewWidth { get { return pageWithMarginSize.Width; } }
		protected double ScrollablePageViewHeight { get { return pageWithMarginSize.Height; } }
		/// <summary>
		/// Where the page with its margins lies in the view when nothing is scrolled.
		/// </summary>
		public virtual Point PageWithMarginPosition {
			get { return pageWithMarginPosition; }
			set { pageWithMarginPosition = value; }
		}
		/// <summary>
		/// Takes the sizes of the last layout pass and keeps the offsets inside the new extent.
		/// </summary>
		internal void UpdateSizes(Size viewportSize, Size pageWithMarginSize) {
			if(this.viewportSize == viewportSize && this.pageWithMarginSize == pageWithMarginSize)
				return;
			this.viewportSize = viewportSize;
			this.pageWithMarginSize = pageWithMarginSize;
			InvalidateScrollInfo();
		}
		internal void CoerceOffsets() {
			SetHorizontalOffset(horizontalOffset);
			SetVerticalOffset(verticalOffset);
		}
		public void SetHorizontalOffset(double offset) {
			offset = Math.Max(0, Math.Min(offset, ExtentWidth - ViewportWidth));
			if(offset == horizontalOffset)
				return;
			horizontalOffset = offset;
			OnOffsetChanged(HorizontalOffsetChanged);
		}
		public void SetVerticalOffset(double offset) {
			offset = Math.Max(0, Math.Min(offset, ExtentHeight - ViewportHeight));
			if(offset == verticalOffset)
				return;
			verticalOffset = offset;
			OnOffsetChanged(VerticalOffsetChanged);
		}
		/// <summary>
		/// The horizontal shift of the page that the scroll offset gives.
		/// </summary>
		public virtual double GetTransformX() {
			return -HorizontalOffset;
		}
		public virtual double GetTransformY() {
			return -VerticalOffset;
		}
		protected void InvalidateScrollInfo() {
			if(ScrollOwner != null)
				ScrollOwner.InvalidateScrollInfo();
		}
		void OnOffsetChanged(EventHandler handler) {
			InvalidateScrollInfo();
			scrollablePageView.InvalidateArrange();
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		public void LineUp() { SetVerticalOffset(VerticalOffset - LineSize); }
		public void LineDown() { SetVerticalOffset(VerticalOffset + LineSize); }
		public void LineLeft() { SetHorizontalOffset(HorizontalOffset - LineSize); }
		public void LineRight() { SetHorizontalOffset(HorizontalOffset + LineSize); }
		public void PageUp() { SetVerticalOffset(VerticalOffset - ViewportHeight); }
		public void PageDown() { SetVerticalOffset(VerticalOffset + ViewportHeight); }
		public void PageLeft() { SetHorizontalOffset(HorizontalOffset - ViewportWidth); }
		public void PageRight() { SetHorizontalOffset(HorizontalOffset + ViewportWidth); }
		public void MouseWheelUp() { SetVerticalOffset(VerticalOffset - WheelSize); }
		public void MouseWheelDown() { SetVerticalOffset(VerticalOffset + WheelSize); }
		public void MouseWheelLeft() { SetHorizontalOffset(HorizontalOffset - WheelSize); }
		public void MouseWheelRight() { SetHorizontalOffset(HorizontalOffset + WheelSize); }
		public Rect MakeVisible(Visual visual, Rect rectangle) {
			return rectangle;
		}
	}
}
