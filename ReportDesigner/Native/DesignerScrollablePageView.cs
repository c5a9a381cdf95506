/*
 * Extends the print preview page view for the designer. After each arrange it records where the
 * page sits and how much of it is visible, exposing both as read-only dependency properties with
 * change events, and notes which page border sides lie inside the view. A DraggingSimpleScrollInfo
 * replaces the scroll info so the page can sit at negative coordinates. rightOffset and
 * bottomOffset track the distance from the current scroll position to the far end of the extent.
 * When the page moves to a negative position, a one-shot LayoutUpdated pass uses them to restore
 * that distance. Page size or content changes on the model trigger a re-arrange and refresh both
 * offsets once the content has loaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DevExpress.Printing.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class DesignerScrollablePageView : ScrollablePageView{ 
		public static readonly DependencyProperty PageLocationProperty;
		public static readonly DependencyProperty PageVisualSizeProperty;
		internal static readonly DependencyProperty PageBorderVisibleSidesProperty;
		static readonly DependencyPropertyKey PageLocationPropertyKey;
		static readonly DependencyPropertyKey PageVisualSizePropertyKey;
		static readonly DependencyPropertyKey PageBorderVisibleSidesPropertyKey;

		public event EventHandler<PageLocationChangedEventArgs> PageLocationChanged;
		public event EventHandler<PageVisualSizeChangedEventArgs> PageVisualSizeChanged;

		/// <summary>
		/// Distance between the viewport's right edge and the right end of the extent; zero when
		/// nothing scrolls horizontally. bottomOffset is the vertical counterpart.
		/// </summary>
		double rightOffset;
		double bottomOffset;
		/// <summary>
		/// Shared predicate used to locate the page border element in the visual tree.
		/// </summary>
		static Predicate<FrameworkElement> isPageBorderControl = (element) => element is PageBorderControl;

		/// <summary>
		/// Each property is registered read-only; the public DependencyProperty allows binding,
		/// while the private key restricts setting to this class.
		/// </summary>
		static DesignerScrollablePageView() {
			PageLocationPropertyKey = DependencyProperty.RegisterReadOnly("PageLocation", typeof(Point), typeof(DesignerScrollablePageView), new FrameworkPropertyMetadata(default(Point), PageLocationChangedCallback));
			PageLocationProperty = PageLocationPropertyKey.DependencyProperty;
			PageVisualSizePropertyKey = DependencyProperty.RegisterReadOnly("PageVisualSize", typeof(Size), typeof(DesignerScrollablePageView), new FrameworkPropertyMetadata(default(Size), PageVisualSizeChangedCallback));
			PageVisualSizeProperty = PageVisualSizePropertyKey.DependencyProperty;
			PageBorderVisibleSidesPropertyKey = DependencyProperty.RegisterReadOnly("PageBorderVisibleSides", typeof(PageSide), typeof(DesignerScrollablePageView), new PropertyMetadata(PageSide.All));
			PageBorderVisibleSidesProperty = PageBorderVisibleSidesPropertyKey.DependencyProperty;
		}
		public DesignerScrollablePageView() {
			// Reuses the base ScrollablePageView template.
			DefaultStyleKey = typeof(ScrollablePageView);
			// The border control comes from the template, so its shadow is switched off only after
			// the view has loaded.
			new OnLoadedScheduler().Schedule(() => {
				var pageBorderControl = (PageBorderControl)GetPageBorderControl();
				pageBorderControl.IsPageShadowVisible = false;
			}, this);
		}
		/// <summary>
		/// Raises PageVisualSizeChanged with the new size, or does nothing when there are no
		/// subscribers.
		/// </summary>
		static void PageVisualSizeChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var designerScrollablePageView = (DesignerScrollablePageView)sender;
			if(designerScrollablePageView.PageVisualSizeChanged != null)
				designerScrollablePageView.PageVisualSizeChanged(sender, new PageVisualSizeChangedEventArgs((Size)e.NewValue));
		}
		static void PageLocationChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var designerScrollablePageView = (DesignerScrollablePageView)sender;
			if(designerScrollablePageView.PageLocationChanged != null)
				designerScrollablePageView.PageLocationChanged(sender, new PageLocationChangedEventArgs((Point)e.NewValue));
		}
		public Point PageLocation {
			get { return (Point)GetValue(PageLocationProperty); }
			private set { this.SetValue(PageLocationPropertyKey, value); }
		}
		public Size PageVisualSize {
			get { return (Size)GetValue(PageVisualSizeProperty); }
			private set { this.SetValue(PageVisualSizePropertyKey, value); }
		}
		internal PageSide PageBorderVisibleSides {
			get { return (PageSide)GetValue(PageBorderVisibleSidesProperty); }
			private set { this.SetValue(PageBorderVisibleSidesPropertyKey, value); }
		}
		/// <summary>
		/// Offsets are cleared when the extent fits the viewport. When the page position is
		/// negative on either axis, scroll correction is deferred to the next LayoutUpdated so the
		/// extent reflects the new arrange.
		/// </summary>
		public override void UpdatePagePosition() {
			this.InvalidateArrange();
			if(scrollInfo.ExtentWidth <= scrollInfo.ViewportWidth) rightOffset = 0;
			if(scrollInfo.ExtentHeight <= scrollInfo.ViewportHeight) bottomOffset = 0;
			if(scrollInfo.PageWithMarginPosition.X < 0 || scrollInfo.PageWithMarginPosition.Y < 0)
				this.LayoutUpdated += ScrollablePageView_LayoutUpdated;
		}
		/// <summary>
		/// The scroll owner is read before base runs and reassigned at the end because scrollInfo
		/// is replaced for a non-null model. Handlers are removed from the old scroll info first so
		/// it stops updating the offsets.
		/// </summary>
		protected override void OnModelChanged(DependencyPropertyChangedEventArgs e) {
			var scrollOwner = scrollInfo.ScrollOwner;
			if(e.OldValue != null) {
				var previewModel = (IPreviewModel)e.OldValue;
				previewModel.PropertyChanged -= Model_PropertyChanged;
				scrollInfo.HorizontalOffsetChanged -= scrollInfo_HorizontalOffsetChanged;
				scrollInfo.VerticalOffsetChanged -= scrollInfo_VerticalOffsetChanged;
			}
			base.OnModelChanged(e);
			if(e.NewValue != null) {
				var previewModel = (IPreviewModel)e.NewValue;
				// The page is dragged following the cursor.
				this.pageDraggingImplementer = new PageDraggingImplementer(previewModel, this, PageDraggingType.ByCursor);
				previewModel.PropertyChanged += Model_PropertyChanged;
				scrollInfo = new DraggingSimpleScrollInfo(this, previewModel, PageMargin);
				scrollInfo.HorizontalOffsetChanged += scrollInfo_HorizontalOffsetChanged;
				scrollInfo.VerticalOffsetChanged += scrollInfo_VerticalOffsetChanged;
			}
			scrollInfo.ScrollOwner = scrollOwner;
		}
		/// <summary>
		/// After the base arrange computes pageWithMarginPositionX/Y, the position is pushed into
		/// scrollInfo, which invalidates scrolling. Size and location are then recomputed, and
		/// their callbacks fire only when a value actually changes.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeBounds) {
			var result = base.ArrangeOverride(arrangeBounds);
			scrollInfo.PageWithMarginPosition = new Point(pageWithMarginPositionX, pageWithMarginPositionY);
			var pageBorderControl = GetPageBorderControl();
			PageVisualSize = GetPageVisualSize(pageBorderControl);
			PageLocation = GetPageLocation(pageBorderControl);
			return result;
		}
		Control GetPageBorderControl() {
			return (Control)LayoutHelper.FindElement(this, isPageBorderControl);
		}
		/// <summary>
		/// Adds the transform, the page margin and the border thickness. For example, transform X
		/// -40, margin left 20 and border left 1 give X = -19.
		/// </summary>
		Point GetPageLocation(Control pageBorderControl) {
			return new Point(transform.X + PageMargin.Left + pageBorderControl.BorderThickness.Left, transform.Y + PageMargin.Top + pageBorderControl.BorderThickness.Top);
		}
		/// <summary>
		/// Starts from the border's visible bounds and subtracts the thickness of each side whose
		/// edge lies strictly inside the view, recording those sides in PageBorderVisibleSides. For
		/// example, visible width 500 with edges at 10 and 510 in a 600-wide view and 1-pixel
		/// borders gives width 498, with Left and Right visible. The result is clamped at zero.
		/// </summary>
		Size GetPageVisualSize(Control pageBorderControl) {
			Rect pageBorderVisualSize = pageBorderControl.GetVisualBounds(this, true);
			Rect pageBorderActualSize = pageBorderControl.GetBounds(this);
			Rect scrollablePageViewSize = this.GetBounds();
			PageSide visibleSides = PageSide.None;
			double pageWidth = pageBorderVisualSize.Width;
			if(pageBorderActualSize.Left > 0 && pageBorderActualSize.Left < scrollablePageViewSize.Width) {
				pageWidth -= pageBorderControl.BorderThickness.Left;
				visibleSides |= PageSide.Left;
			}
			if(pageBorderActualSize.Right > 0 && pageBorderActualSize.Right < scrollablePageViewSize.Width) {
				pageWidth -= pageBorderControl.BorderThickness.Right;
				visibleSides |= PageSide.Right;
			}
			double pageHeight = pageBorderVisualSize.Height;
			if(pageBorderActualSize.Top > 0 && pageBorderActualSize.Top < scrollablePageViewSize.Height) {
				pageHeight -= pageBorderControl.BorderThickness.Top;
				visibleSides |= PageSide.Top;
			}
			if(pageBorderActualSize.Bottom > 0 && pageBorderActualSize.Bottom < scrollablePageViewSize.Height) {
				pageHeight -= pageBorderControl.BorderThickness.Bottom;
				visibleSides |= PageSide.Bottom;
			}
			PageBorderVisibleSides = visibleSides;
			return new Size(Math.Max(0, pageWidth), Math.Max(0, pageHeight));
		}
		/// <summary>
		/// One-shot handler: it removes itself, then scrolls so the viewport keeps its previous
		/// distance from the right and bottom ends of the extent. For example, extent 1200,
		/// viewport 800 and rightOffset 100 give a horizontal offset of 300.
		/// </summary>
		void ScrollablePageView_LayoutUpdated(object sender, EventArgs e) {
			LayoutUpdated -= ScrollablePageView_LayoutUpdated;
			if(scrollInfo.PageWithMarginPosition.X < 0)
				scrollInfo.SetHorizontalOffset(Math.Max(0, scrollInfo.ExtentWidth - scrollInfo.ViewportWidth - rightOffset));
			if(scrollInfo.PageWithMarginPosition.Y < 0)
				scrollInfo.SetVerticalOffset(Math.Max(0, scrollInfo.ExtentHeight - scrollInfo.ViewportHeight - bottomOffset));
		}
		/// <summary>
		/// Example: extent 1200, viewport 800 and horizontal offset 250 give a rightOffset of 150.
		/// </summary>
		void UpdateRightOffset() {
			rightOffset = scrollInfo.ExtentWidth > scrollInfo.ViewportWidth ? scrollInfo.ExtentWidth - scrollInfo.ViewportWidth - scrollInfo.HorizontalOffset : 0;
		}
		void UpdateBottomOffset() {
			bottomOffset = scrollInfo.ExtentHeight > scrollInfo.ViewportHeight ? scrollInfo.ExtentHeight - scrollInfo.ViewportHeight - scrollInfo.VerticalOffset : 0;
		}
		void scrollInfo_HorizontalOffsetChanged(object sender, EventArgs e) {
			UpdateRightOffset();
		}
		void scrollInfo_VerticalOffsetChanged(object sender, EventArgs e) {
			UpdateBottomOffset();
		}
		/// <summary>
		/// Only page size and content changes matter here. Offsets are recomputed after the new
		/// content loads so the extent values already include it.
		/// </summary>
		void Model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName == "PageViewWidth" || e.PropertyName == "PageViewHeight" || e.PropertyName == "PageContent") {
				if(Model.PageContent != null) {
					InvalidateArrange();
					new OnLoadedScheduler().Schedule(() => {
						UpdateRightOffset();
						UpdateBottomOffset();
					}, Model.PageContent);
				}
			}
		}
	}
}
