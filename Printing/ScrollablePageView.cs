/*
 * Shows the model's page inside a templated border, scaled by the model's Zoom, and does the
 * scrolling for a parent ScrollViewer by passing its IScrollInfo members to a SimpleScrollInfo.
 * Measure and arrange both give the scroll info the viewport and the page-with-margin size.
 * Arrange then centres a narrower page horizontally, adds the drag offset, and moves the border
 * through a TranslateTransform built from that position and the scroll info's transform. Preview
 * mouse and key events go to the model's InputController, and left-button events drive the
 * page-dragging helper when one is set. Changing Model resets the drag offset and moves the Zoom
 * subscription to the new model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// Shows the model's page in a PageBorderControl with PageMargin around it, zoomed by the
	/// model's Zoom. Placed in a ScrollViewer it scrolls through its SimpleScrollInfo; a smaller
	/// page is centred horizontally.
	/// </summary>
	[TemplatePart(Name = PageBorderPartName, Type = typeof(PageBorderControl))]
	[TemplatePart(Name = PageContentPartName, Type = typeof(FrameworkElement))]
	public class ScrollablePageView : Control, IScrollInfo {
		const string PageBorderPartName = "PART_PageBorder";
		const string PageContentPartName = "PART_PageContent";
		/// <summary>
		/// A change of Model goes to OnModelChanged on the view whose property changed.
		/// </summary>
		public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register("Model", typeof(IPreviewModel), typeof(ScrollablePageView), new PropertyMetadata(null, (d, e) => ((ScrollablePageView)d).OnModelChanged(e)));
		/// <summary>
		/// The default is 10 on each side, and AffectsMeasure makes any change start a new measure
		/// pass.
		/// </summary>
		public static readonly DependencyProperty PageMarginProperty =
			DependencyProperty.Register("PageMargin", typeof(Thickness), typeof(ScrollablePageView), new FrameworkPropertyMetadata(new Thickness(10), FrameworkPropertyMetadataOptions.AffectsMeasure));

		/// <summary>
		/// Holds the extent, the viewport and the offsets; the IScrollInfo members below read and
		/// write it.
		/// </summary>
		protected SimpleScrollInfo scrollInfo;
		/// <summary>
		/// Nothing in this class assigns it, and while it is null the left-button and move handlers
		/// do no dragging.
		/// </summary>
		protected PageDraggingImplementer pageDraggingImplementer;
		/// <summary>
		/// Left edge of the page with its margins before scrolling, set in each arrange pass: the
		/// centring gap plus the horizontal drag offset.
		/// </summary>
		protected double pageWithMarginPositionX;
		/// <summary>
		/// Top edge before scrolling, set in each arrange pass; it is only the vertical drag
		/// offset, since the page is not centred vertically.
		/// </summary>
		protected double pageWithMarginPositionY;
		/// <summary>
		/// Set as the border's RenderTransform in OnApplyTemplate, and its X and Y are rewritten on
		/// every arrange.
		/// </summary>
		protected TranslateTransform transform = new TranslateTransform();
		/// <summary>
		/// Used as a LayoutTransform, so the zoom changes the measured size of the content, and
		/// with it the border's DesiredSize that serves as the extent.
		/// </summary>
		readonly ScaleTransform zoomTransform = new ScaleTransform();
		/// <summary>
		/// Stays null until a template supplies the border part, and PageWithMarginSize is empty
		/// while it is null.
		/// </summary>
		FrameworkElement pageBorder;
		/// <summary>
		/// Accumulated drag distance, added in every arrange and reset to zero when the model
		/// changes.
		/// </summary>
		Vector pageOffset;

		/// <summary>
		/// Themes/Generic.xaml is loaded explicitly: a ThemeInfo attribute on the assembly would stop
		/// data contract serialization of this assembly's types where WPF is absent (Mono).
		/// </summary>
		static readonly ResourceDictionary genericResources = (ResourceDictionary)Application.LoadComponent(new Uri("/Printing;component/Themes/Generic.xaml", UriKind.Relative));

		public ScrollablePageView() {
			DefaultStyleKey = typeof(ScrollablePageView);
			// Merging the dictionary lets the template find the resources it defines.
			Resources.MergedDictionaries.Add(genericResources);
			// Without a ThemeInfo attribute the default-style lookup does not reach this
			// dictionary, so the style is taken from it by type key.
			Style = (Style)genericResources[typeof(ScrollablePageView)];
			// Created after Style is set, so it receives PageMargin as it stands at that point.
			scrollInfo = new SimpleScrollInfo(this, null, PageMargin);
		}
		public IPreviewModel Model {
			get { return (IPreviewModel)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}
		public Thickness PageMargin {
			get { return (Thickness)GetValue(PageMarginProperty); }
			set { SetValue(PageMarginProperty, value); }
		}
		public double ViewportWidth { get { return scrollInfo.ViewportWidth; } }
		public double ViewportHeight { get { return scrollInfo.ViewportHeight; } }
		/// <summary>
		/// Position is computed only in ArrangeOverride, so a new arrange pass is enough and no new
		/// measure is needed.
		/// </summary>
		public virtual void UpdatePagePosition() {
			InvalidateArrange();
		}
		protected virtual void OnModelChanged(DependencyPropertyChangedEventArgs e) {
			// Unsubscribing keeps Zoom changes of a model that was replaced from rescaling this
			// view.
			if(e.OldValue != null)
				((IPreviewModel)e.OldValue).PropertyChanged -= OnModelPropertyChanged;
			pageOffset = new Vector();
			if(e.NewValue != null)
				((IPreviewModel)e.NewValue).PropertyChanged += OnModelPropertyChanged;
			UpdateZoom();
			// The new model's page may have a different size, so the extent and viewport must be
			// measured again.
			InvalidateMeasure();
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// A template that lacks either part still works, but then it has no drag and scroll
			// transform or no zoom.
			pageBorder = GetTemplateChild(PageBorderPartName) as FrameworkElement;
			if(pageBorder != null)
				pageBorder.RenderTransform = transform;
			FrameworkElement pageContentHost = GetTemplateChild(PageContentPartName) as FrameworkElement;
			if(pageContentHost != null)
				pageContentHost.LayoutTransform = zoomTransform;
		}
		/// <summary>
		/// The page is measured at its full size; the ScrollViewer reads the extent and viewport
		/// right after this pass.
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			// The base pass measures the template, which gives the border the DesiredSize read on
			// the next line.
			base.MeasureOverride(constraint);
			Size page = PageWithMarginSize;
			// An infinite side of the constraint is replaced by the page size so the viewport
			// stays finite; for example, a constraint of 800 by infinity with a 600 by 900 page
			// gives a viewport of 800 by 900.
			scrollInfo.UpdateSizes(new Size(double.IsInfinity(constraint.Width) ? page.Width : constraint.Width, double.IsInfinity(constraint.Height) ? page.Height : constraint.Height), page);
			// With the same numbers the desired size is Min(800, 600) by Min(infinity, 900), which
			// is 600 by 900.
			return new Size(Math.Min(constraint.Width, page.Width), Math.Min(constraint.Height, page.Height));
		}
		/// <summary>
		/// Computes where the page with its margins lies and shifts it by the scroll offsets.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeBounds) {
			Size result = base.ArrangeOverride(arrangeBounds);
			Size page = PageWithMarginSize;
			// The sizes are updated again with the real bounds, which can differ from the measure
			// constraint.
			scrollInfo.UpdateSizes(arrangeBounds, page);
			// With bounds 800 wide and a page 600 wide, the page starts at (800 - 600) / 2 = 100
			// plus the drag offset; a page wider than the bounds starts at 0 plus the offset.
			pageWithMarginPositionX = Math.Max(0, (arrangeBounds.Width - page.Width) / 2) + pageOffset.X;
			pageWithMarginPositionY = pageOffset.Y;
			scrollInfo.PageWithMarginPosition = new Point(pageWithMarginPositionX, pageWithMarginPositionY);
			// Coercion runs only after both the sizes and the position of this pass have been
			// handed over.
			scrollInfo.CoerceOffsets();
			// A position dragged below zero is clamped to 0 here, and the scroll info's transform
			// then adds the scrolling shift.
			transform.X = Math.Max(0, pageWithMarginPositionX) + scrollInfo.GetTransformX();
			transform.Y = Math.Max(0, pageWithMarginPositionY) + scrollInfo.GetTransformY();
			return result;
		}
		/// <summary>
		/// Empty until the template is applied and the border has been measured.
		/// </summary>
		Size PageWithMarginSize { get { return pageBorder != null ? pageBorder.DesiredSize : new Size(); } }
		/// <summary>
		/// Moves the page from where it would lie by the given distance (page dragging).
		/// </summary>
		internal void MovePage(Vector delta) {
			// The offset adds up across calls, and only the arrange pass is repeated.
			pageOffset += delta;
			UpdatePagePosition();
		}
		void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Every other model property change is ignored.
			if(e.PropertyName == "Zoom")
				UpdateZoom();
		}
		void UpdateZoom() {
			// Both axes get the same scale, and a null model gives a scale of 1.
			zoomTransform.ScaleX = zoomTransform.ScaleY = Model == null ? 1 : Model.Zoom / 100;
		}
		/// <summary>
		/// A ScrollViewer hands its scrolling to this view only when CanContentScroll is set.
		/// </summary>
		protected override void OnVisualParentChanged(DependencyObject oldParent) {
			base.OnVisualParentChanged(oldParent);
			FrameworkElement parent = VisualTreeHelper.GetParent(this) as FrameworkElement;
			// The view's direct parent inside a ScrollViewer is its ScrollContentPresenter, whose
			// TemplatedParent is the ScrollViewer itself; any other parent leaves the scrolling
			// mode unchanged.
			ScrollViewer scrollViewer = parent is ScrollContentPresenter ? parent.TemplatedParent as ScrollViewer : null;
			if(scrollViewer != null)
				scrollViewer.CanContentScroll = true;
		}
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnPreviewMouseLeftButtonDown(e);
			// Preview events tunnel, so the controller sees the press before the children do, and
			// it is given this view as well.
			if(Model != null)
				Model.InputController.HandlePreviewMouseLeftButtonDown(e, this);
		}
		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e) {
			base.OnPreviewMouseLeftButtonUp(e);
			if(Model != null)
				Model.InputController.HandlePreviewMouseLeftButtonUp(e, this);
		}
		protected override void OnPreviewMouseMove(MouseEventArgs e) {
			base.OnPreviewMouseMove(e);
			if(Model != null)
				Model.InputController.HandlePreviewMouseMove(e, this);
		}
		/// <summary>
		/// The keys come here before they bubble to the ScrollViewer, which scrolls with the ones that
		/// are left unhandled.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if(Model != null)
				Model.InputController.HandleKeyDown(e, this);
		}
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			// A press that the input controller or a child already marked handled does not start a
			// drag.
			if(pageDraggingImplementer != null && !e.Handled)
				pageDraggingImplementer.StartDragging(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// Called on every move; the helper receives all of them.
			if(pageDraggingImplementer != null)
				pageDraggingImplementer.Drag(e);
		}
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonUp(e);
			if(pageDraggingImplementer != null)
				pageDraggingImplementer.StopDragging();
		}
		protected override void OnLostMouseCapture(MouseEventArgs e) {
			base.OnLostMouseCapture(e);
			// Losing the capture, for example to another element, ends the drag just as a button
			// release does, so StopDragging can run twice for one drag.
			if(pageDraggingImplementer != null)
				pageDraggingImplementer.StopDragging();
		}
		#region IScrollInfo
		/// <summary>
		/// These explicit members only forward to the scroll info, while the viewport sizes are
		/// exposed through the public properties above.
		/// </summary>
		bool IScrollInfo.CanHorizontallyScroll { get { return scrollInfo.CanHorizontallyScroll; } set { scrollInfo.CanHorizontallyScroll = value; } }
		bool IScrollInfo.CanVerticallyScroll { get { return scrollInfo.CanVerticallyScroll; } set { scrollInfo.CanVerticallyScroll = value; } }
		double IScrollInfo.ExtentWidth { get { return scrollInfo.ExtentWidth; } }
		double IScrollInfo.ExtentHeight { get { return scrollInfo.ExtentHeight; } }
		double IScrollInfo.HorizontalOffset { get { return scrollInfo.HorizontalOffset; } }
		double IScrollInfo.VerticalOffset { get { return scrollInfo.VerticalOffset; } }
		ScrollViewer IScrollInfo.ScrollOwner { get { return scrollInfo.ScrollOwner; } set { scrollInfo.ScrollOwner = value; } }
		void IScrollInfo.SetHorizontalOffset(double offset) { scrollInfo.SetHorizontalOffset(offset); }
		void IScrollInfo.SetVerticalOffset(double offset) { scrollInfo.SetVerticalOffset(offset); }
		void IScrollInfo.LineUp() { scrollInfo.LineUp(); }
		void IScrollInfo.LineDown() { scrollInfo.LineDown(); }
		void IScrollInfo.LineLeft() { scrollInfo.LineLeft(); }
		void IScrollInfo.LineRight() { scrollInfo.LineRight(); }
		void IScrollInfo.PageUp() { scrollInfo.PageUp(); }
		void IScrollInfo.PageDown() { scrollInfo.PageDown(); }
		void IScrollInfo.PageLeft() { scrollInfo.PageLeft(); }
		void IScrollInfo.PageRight() { scrollInfo.PageRight(); }
		void IScrollInfo.MouseWheelUp() { scrollInfo.MouseWheelUp(); }
		void IScrollInfo.MouseWheelDown() { scrollInfo.MouseWheelDown(); }
		void IScrollInfo.MouseWheelLeft() { scrollInfo.MouseWheelLeft(); }
		void IScrollInfo.MouseWheelRight() { scrollInfo.MouseWheelRight(); }
		Rect IScrollInfo.MakeVisible(Visual visual, Rect rectangle) { return scrollInfo.MakeVisible(visual, rectangle); }
		#endregion
	}
}
