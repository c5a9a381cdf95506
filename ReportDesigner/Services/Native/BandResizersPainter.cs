/*
 * Adds draggable resizer strips to the designer page for bands that meet the page margins.
 * Decorate collects every element flagged as a band and clears the resize service's registry. For
 * each band whose bottom meets the top margin offset, or whose top meets the bottom margin offset,
 * it places a BandResizer on the root canvas and registers it with the service. A zoom change
 * rebuilds the strips, since their height and position depend on ZoomFactor. A page whose root is
 * not a Canvas gets no resizers.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Native;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class BandResizersPainter : IPageContentDecorator {
		private const int BandResizerDefaultHeight = 3;
		enum BandResizerKind {
			None,
			TopMargin,
			BottomMargin
		}

		readonly IBandResizeService bandResizeService;
		readonly ITopLevelVisualProvider topLevelVisualProvider;
		readonly ICursorService cursorService;
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly IPageContentProvider pageContentProvider;
		IBandResizeService BandResizeService {
			get { return bandResizeService; }
		}
		UIElement TopLevelVisual {
			get { return topLevelVisualProvider.GetTopLevelVisual(); }
		}

		public BandResizersPainter(IBandResizeService bandResizeService,
			ITopLevelVisualProvider topLevelVisualProvider, ICursorService cursorService,
			IZoomFactorProvider zoomFactorProvider, IPageContentProvider pageContentProvider) {
			Guard.ArgumentNotNull(bandResizeService, "bandResizeService");
			Guard.ArgumentNotNull(topLevelVisualProvider, "topLevelVisualProvider");
			Guard.ArgumentNotNull(cursorService, "cursorService");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");

			this.bandResizeService = bandResizeService;
			this.topLevelVisualProvider = topLevelVisualProvider;
			this.cursorService = cursorService;
			this.zoomFactorProvider = zoomFactorProvider;
			this.pageContentProvider = pageContentProvider;
			// On a zoom change, the existing BandResizers are collected first and removed
			// afterwards, outside the tree walk, and then the page is decorated again.
			this.zoomFactorProvider.ZoomFactorChanged += (o, e) => {
				if (pageContentProvider.PageContent != null) {
					List<BandResizer> bandResizers = new List<BandResizer>();
					LayoutHelper.ForEachElement(pageContentProvider.PageContent, x => {
						if (x is BandResizer) bandResizers.Add((BandResizer)x);
					});
					bandResizers.ForEach(x => x.RemoveFromVisualTree());
					Decorate(pageContentProvider.PageContent);
				}
			};
		}
		
		#region IPageContentDecorator Members

		public void Decorate(FrameworkElement pageContent) {
			Canvas rootElement = pageContent as Canvas;
			if(rootElement == null)
				return;
			List<FrameworkElement> bandVisuals = new List<FrameworkElement>();
			LayoutHelper.ForEachElement(pageContent, delegate(FrameworkElement x) {
				if(DesignProperties.GetBrickOwnerType(x) == BrickOwnerType.Band)
					bandVisuals.Add(x);
			});
			// The registry is emptied before rebuilding, so resizers from an earlier decoration
			// are no longer returned by the service.
			this.BandResizeService.ClearBandResizers();
			foreach(var bandVisual in bandVisuals) {
				BandResizerKind bandResizerKind = GetBandResizerKind(bandVisual, rootElement);
				if(bandResizerKind == BandResizerKind.None)
					continue;
				// A band ending at the top margin gets a resizer on its bottom edge; a band
				// starting at the bottom margin gets one on its top edge.
				Side side = bandResizerKind == BandResizerKind.TopMargin ? Side.Bottom : Side.Top;
				DrawBandResizer(bandVisual, rootElement, side);
			}
		}
		#endregion

		void DrawBandResizer(FrameworkElement bandVisual, Panel rootElement, Side side) {
			NameDetailPathPair bandInfo = new NameDetailPathPair(bandVisual.GetDesignName(), bandVisual.GetDetailPath());
			// A height of 3/ZoomFactor keeps the strip the same size on screen, for example 2 at
			// zoom 1.5. MinHeightChange equal to minus the band height means a drag can remove at
			// most the band's current height.
			BandResizer bandResizer = new BandResizer(bandResizeService, cursorService, bandInfo, side) {
				Width = rootElement.ActualWidth,
				Height = BandResizerDefaultHeight / zoomFactorProvider.ZoomFactor,
				MinHeightChange = -bandVisual.ActualHeight,
				UseDottedBrush = true
			};
			// Shifts up by half the strip height so the strip is centred on the edge. For a band
			// at top 100 and 50 high with a strip height of 3, the offset is -1, giving 99 for
			// Side.Top and 149 for Side.Bottom.
			Point translatedPoint = bandVisual.TranslatePoint(new Point(0d, -System.Math.Floor(bandResizer.Height / 2d)), rootElement);
			double resizeY = side == Side.Top ? translatedPoint.Y : translatedPoint.Y + bandVisual.ActualHeight;
			// The render offset between the canvas and the top-level visual is divided by zoom and
			// added after resizeY is rounded.
			Point offset = RenderOffsetHelper.GetCorrectedRenderOffset(rootElement, TopLevelVisual);
			Canvas.SetTop(bandResizer, System.Math.Round(resizeY) + offset.Y / zoomFactorProvider.ZoomFactor);
			bandResizeService.AddBandResizer(bandResizer);
			rootElement.Children.Add(bandResizer);
		}

		/// <summary>
		/// Edges match when ComparingUtils.CompareDoubles with a tolerance argument of 1 returns 0.
		/// The top-margin test runs first, so it wins if both match.
		/// </summary>
		static BandResizerKind GetBandResizerKind(FrameworkElement bandVisual, FrameworkElement rootElement) {
			double topMarginOffset = DesignProperties.GetTopMarginOffset(rootElement);
			double bottomMarginOffset = DesignProperties.GetBottomMarginOffset(rootElement);
			Point translatedPoint = bandVisual.TranslatePoint(new Point(0, 0), rootElement);
			double bandVisualTop = translatedPoint.Y;
			double bandVisualBottom = bandVisualTop + bandVisual.ActualHeight;
			if(ComparingUtils.CompareDoubles(topMarginOffset, bandVisualBottom, 1d) == 0)
				return BandResizerKind.TopMargin;
			if(ComparingUtils.CompareDoubles(bottomMarginOffset, bandVisualTop, 1d) == 0)
				return BandResizerKind.BottomMargin;
			return BandResizerKind.None;
		}
	}
}
