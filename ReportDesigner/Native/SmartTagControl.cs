using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Services;
using ContentAlignment = DevExpress.Xpf.Drawing.ContentAlignment;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The smart tag glyph: a small button drawn at a corner of its target on the drawing canvas.
	/// It keeps the same size on screen at every zoom.
	/// </summary>
	public class SmartTagControl : Control {
		const double GlyphSize = 12;
		readonly ICursorService cursorService;
		FrameworkElement target;

		public SmartTagControl(ICursorService cursorService, ITopLevelVisualProvider topLevelVisualProvider) {
			Guard.ArgumentNotNull(cursorService, "cursorService");
			Guard.ArgumentNotNull(topLevelVisualProvider, "topLevelVisualProvider");
			this.cursorService = cursorService;
			Focusable = false;
			Visibility = Visibility.Collapsed;
			TargetCornerPosition = ContentAlignment.TopRight;
		}

		public event EventHandler SmartTagPressed;

		public ContentAlignment TargetCornerPosition { get; private set; }

		/// <summary>
		/// Half the glyph's width on screen.
		/// </summary>
		public double GetWidthHalf() {
			return GlyphSize / 2;
		}

		public void Hide() {
			target = null;
			Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Puts the glyph at the target's top right corner, or at the left and bottom corners when
		/// that one lies outside the available rect (the visible area, at screen scale).
		/// </summary>
		public void Draw(FrameworkElement target, Rect availableRect, FrameworkElement drawingContainer, double zoom) {
			if(target == null)
				return;
			this.target = target;
			double zoomFactor = zoom / 100.0;
			double size = GlyphSize / zoomFactor;
			var visible = new Rect(availableRect.X / zoomFactor, availableRect.Y / zoomFactor, availableRect.Width / zoomFactor, availableRect.Height / zoomFactor);
			var bounds = new Rect(target.TranslatePoint(new Point(), drawingContainer), new Size(target.ActualWidth, target.ActualHeight));
			bool isLeft = bounds.Right + size / 2 > visible.Right && bounds.Left - size / 2 >= visible.Left;
			bool isBottom = bounds.Top < visible.Top && bounds.Bottom <= visible.Bottom;
			TargetCornerPosition = isBottom ? (isLeft ? ContentAlignment.BottomLeft : ContentAlignment.BottomRight) : (isLeft ? ContentAlignment.TopLeft : ContentAlignment.TopRight);
			Width = size;
			Height = size;
			Canvas.SetLeft(this, (isLeft ? bounds.Left : bounds.Right) - size / 2);
			Canvas.SetTop(this, isBottom ? bounds.Bottom - size : bounds.Top);
			Visibility = Visibility.Visible;
			InvalidateVisual();
		}

		/// <summary>
		/// Draws the glyph again for its current target; a hidden glyph stays hidden.
		/// </summary>
		public void Redraw(FrameworkElement target, Rect availableRect, FrameworkElement drawingContainer, double zoom) {
			if(this.target == null || !ReferenceEquals(this.target, target))
				return;
			Draw(target, availableRect, drawingContainer, zoom);
		}

		protected override void OnRender(DrawingContext drawingContext) {
			double width = ActualWidth, height = ActualHeight;
			drawingContext.DrawRectangle(Brushes.White, new Pen(Brushes.DimGray, width / GlyphSize), new Rect(0, 0, width, height));
			var arrow = new StreamGeometry();
			using(StreamGeometryContext context = arrow.Open()) {
				context.BeginFigure(new Point(width * 0.25, height * 0.4), true, true);
				context.LineTo(new Point(width * 0.75, height * 0.4), true, false);
				context.LineTo(new Point(width * 0.5, height * 0.7), true, false);
			}
			drawingContext.DrawGeometry(Brushes.Black, null, arrow);
		}

		protected override void OnMouseEnter(MouseEventArgs e) {
			base.OnMouseEnter(e);
			cursorService.SetCursor(this, Cursors.Hand);
		}
		protected override void OnMouseLeave(MouseEventArgs e) {
			base.OnMouseLeave(e);
			cursorService.SetCursor(this, Cursors.Arrow);
		}
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			e.Handled = true;
			if(SmartTagPressed != null)
				SmartTagPressed(this, EventArgs.Empty);
		}
	}
}
