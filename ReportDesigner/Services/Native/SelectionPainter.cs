using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Draws a frame around each selected element in the drawing container, with resize handles on
	/// the frames of controls (bands are resized by their band resizers). The frames are redrawn
	/// when the selection, the page content or the zoom changes, and stay about one screen pixel
	/// thick at every zoom.
	/// </summary>
	public class SelectionPainter : ISelectionPainter {
		const double HandleSize = 7d;
		readonly ISelectionService selectionService;
		readonly IFindControlService findControlService;
		readonly IPageContentProvider pageContentProvider;
		readonly DrawingContainerProvider drawingContainerProvider;
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly List<FrameworkElement> visuals = new List<FrameworkElement>();

		public SelectionPainter(ISelectionService selectionService, IFindControlService findControlService, IPageContentProvider pageContentProvider,
			DrawingContainerProvider drawingContainerProvider, IZoomFactorProvider zoomFactorProvider) {
			Guard.ArgumentNotNull(selectionService, "selectionService");
			Guard.ArgumentNotNull(findControlService, "findControlService");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(drawingContainerProvider, "drawingContainerProvider");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			this.selectionService = selectionService;
			this.findControlService = findControlService;
			this.pageContentProvider = pageContentProvider;
			this.drawingContainerProvider = drawingContainerProvider;
			this.zoomFactorProvider = zoomFactorProvider;
			selectionService.SelectionChanged += (s, e) => Redraw();
			pageContentProvider.PageContentChanged += (s, e) => Redraw();
			zoomFactorProvider.ZoomFactorChanged += (s, e) => Redraw();
		}

		void Redraw() {
			Panel drawingContainer = drawingContainerProvider.DrawingContainer;
			visuals.ForEach(x => drawingContainer.Children.Remove(x));
			visuals.Clear();
			FrameworkElement pageContent = pageContentProvider.PageContent;
			if(pageContent == null)
				return;
			double pixel = 1d / zoomFactorProvider.ZoomFactor;
			foreach(NameDetailPathPair controlInfo in selectionService.GetSelectedControls()) {
				FrameworkElement control = findControlService.Find(controlInfo.Name, controlInfo.DetailPath);
				if(control == null)
					continue;
				Rect bounds = new Rect(control.TranslatePoint(new Point(), pageContent), new Size(control.ActualWidth, control.ActualHeight));
				Add(new Border { Width = bounds.Width, Height = bounds.Height, BorderThickness = new Thickness(pixel), BorderBrush = Brushes.DimGray, IsHitTestVisible = false }, bounds.TopLeft);
				if(!control.GetBrickOwnerType().IsControl())
					continue;
				for(int x = -1; x <= 1; x++)
					for(int y = -1; y <= 1; y++) {
						if(x == 0 && y == 0)
							continue;
						ResizeHandle handle = new ResizeHandle(new Vector(x, y), HandleSize * pixel, pixel);
						Point center = new Point(bounds.Left + bounds.Width * (x + 1) / 2, bounds.Top + bounds.Height * (y + 1) / 2);
						Add(handle, new Point(center.X - handle.Width / 2, center.Y - handle.Height / 2));
					}
			}
		}
		void Add(FrameworkElement visual, Point location) {
			Canvas.SetLeft(visual, location.X);
			Canvas.SetTop(visual, location.Y);
			drawingContainerProvider.DrawingContainer.Children.Add(visual);
			visuals.Add(visual);
		}
	}

	/// <summary>
	/// A handle of a selection frame; dragging it resizes the selected controls. Direction tells
	/// which edges it drags: X -1 the left edge, 1 the right one; Y likewise for the top and bottom.
	/// </summary>
	public class ResizeHandle : Border {
		public ResizeHandle(Vector direction, double size, double borderThickness) {
			Direction = direction;
			Width = size;
			Height = size;
			Background = Brushes.White;
			BorderBrush = Brushes.DimGray;
			BorderThickness = new Thickness(borderThickness);
			Cursor = direction.X == 0 ? Cursors.SizeNS : direction.Y == 0 ? Cursors.SizeWE : direction.X == direction.Y ? Cursors.SizeNWSE : Cursors.SizeNESW;
		}
		public Vector Direction { get; private set; }
	}
}
