/*
 * Draws a hatched, draggable strip over the page's left and right margin lines and turns a drag of
 * one into a margin change. Decorate removes the strips it drew before and draws both again from
 * the page margins, and the constructor calls it on each zoom change so the strips keep their
 * screen width. Each strip keeps its drag start and offset in its own handlers, and the offset
 * goes to the margin resize service when the strip loses mouse capture.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Puts a resizer strip on the page's left and right margin lines (the top and bottom margins
	/// are the margin bands, which BandResizersPainter gives resizers). Dragging a strip moves it;
	/// releasing it hands the move to the margin resize service.
	/// </summary>
	public class MarginsResizersPainter : IPageContentDecorator {
		const double ResizerWidth = 3d;
		readonly IMarginResizeService marginResizeService;
		readonly ICursorService cursorService;
		readonly IZoomFactorProvider zoomFactorProvider;
		/// <summary>
		/// Strips drawn by the last Decorate, so the next call can remove them before drawing
		/// again.
		/// </summary>
		readonly List<FrameworkElement> resizers = new List<FrameworkElement>();

		public MarginsResizersPainter(IMarginResizeService marginResizeService, ICursorService cursorService,
			IZoomFactorProvider zoomFactorProvider, IPageContentProvider pageContentProvider) {
			Guard.ArgumentNotNull(marginResizeService, "marginResizeService");
			Guard.ArgumentNotNull(cursorService, "cursorService");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			this.marginResizeService = marginResizeService;
			this.cursorService = cursorService;
			this.zoomFactorProvider = zoomFactorProvider;
			// The strips keep one screen size, so a zoom change redraws them.
			zoomFactorProvider.ZoomFactorChanged += (o, e) => {
				if(pageContentProvider.PageContent != null)
					Decorate(pageContentProvider.PageContent);
			};
		}

		#region IPageContentDecorator Members
		public void Decorate(FrameworkElement pageContent) {
			Canvas rootElement = pageContent as Canvas;
			if(rootElement == null)
				return;
			resizers.ForEach(x => x.RemoveFromVisualTree());
			resizers.Clear();
			Thickness margins = DesignProperties.GetPageMargins(rootElement);
			DrawResizer(rootElement, Side.Left, margins.Left);
			// The right margin line lies margins.Right in from the page's right edge: a 600-wide
			// page with a 40 right margin puts it at 560.
			DrawResizer(rootElement, Side.Right, rootElement.ActualWidth - margins.Right);
		}
		#endregion

		void DrawResizer(Canvas rootElement, Side side, double marginLine) {
			// Dividing by the zoom keeps the strip three screen pixels wide: at zoom 2 it is 1.5
			// page units and starts 0.75 left of the line.
			double width = ResizerWidth / zoomFactorProvider.ZoomFactor;
			double left = marginLine - width / 2d;
			var resizer = new Border {
				Width = width,
				Height = rootElement.ActualHeight,
				Background = BrushHelper.CreateHatchBrush(Orientation.Horizontal, 4d, 2d, Colors.Gray)
			};
			Canvas.SetLeft(resizer, left);
			double startX = 0d;
			double change = 0d;
			resizer.MouseEnter += (s, e) => cursorService.SetCursor(resizer, Cursors.SizeWE);
			resizer.MouseLeave += (s, e) => {
				if(!resizer.IsMouseCaptured)
					cursorService.SetCursor(resizer, Cursors.Arrow);
			};
			resizer.MouseLeftButtonDown += (s, e) => {
				if(!resizer.CaptureMouse())
					return;
				// The position is taken on the page canvas, not the strip, because the strip
				// itself moves during the drag.
				startX = e.GetPosition(rootElement).X;
				change = 0d;
				e.Handled = true;
			};
			resizer.MouseMove += (s, e) => {
				if(!resizer.IsMouseCaptured)
					return;
				change = e.GetPosition(rootElement).X - startX;
				Canvas.SetLeft(resizer, left + change);
			};
			// Releasing the button ends capture and so sends the offset; the service ignores a
			// zero offset, such as a click without a move.
			resizer.LostMouseCapture += (s, e) => marginResizeService.ResizeMargin(side, change);
			resizer.MouseLeftButtonUp += (s, e) => {
				if(resizer.IsMouseCaptured) {
					resizer.ReleaseMouseCapture();
					e.Handled = true;
				}
			};
			resizers.Add(resizer);
			rootElement.Children.Add(resizer);
		}
	}
}
