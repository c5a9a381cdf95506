using System;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.ReportDesigner.Services;

namespace DevExpress.Xpf.ReportDesigner.Native.Services {
	/// <summary>
	/// Keeps the rulers in step with the page: ticks for the page size and zoom, scale origins at
	/// the page location, and a guide mark at the edge of the band being resized.
	/// </summary>
	public class RulerService : IRulerService {
		readonly HorizontalRulerControl horizontalRulerControl;
		readonly VerticalRulerControl verticalRulerControl;
		readonly IVisiblePageAreaProvider visiblePageAreaProvider;
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly IPageContentProvider pageContentProvider;
		readonly IGuideMarkService guideMarkService;

		public RulerService(HorizontalRulerControl horizontalRulerControl, VerticalRulerControl verticalRulerControl,
			IVisiblePageAreaProvider visiblePageAreaProvider, IZoomFactorProvider zoomFactorProvider,
			IPageContentProvider pageContentProvider, IBandResizeService bandResizeService, IGuideMarkService guideMarkService) {
			Guard.ArgumentNotNull(horizontalRulerControl, "horizontalRulerControl");
			Guard.ArgumentNotNull(verticalRulerControl, "verticalRulerControl");
			Guard.ArgumentNotNull(visiblePageAreaProvider, "visiblePageAreaProvider");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(bandResizeService, "bandResizeService");
			Guard.ArgumentNotNull(guideMarkService, "guideMarkService");
			this.horizontalRulerControl = horizontalRulerControl;
			this.verticalRulerControl = verticalRulerControl;
			this.visiblePageAreaProvider = visiblePageAreaProvider;
			this.zoomFactorProvider = zoomFactorProvider;
			this.pageContentProvider = pageContentProvider;
			this.guideMarkService = guideMarkService;
			visiblePageAreaProvider.LocationChanged += (s, e) => UpdateOffsets();
			zoomFactorProvider.ZoomFactorChanged += (s, e) => UpdateTicks();
			pageContentProvider.PageContentChanged += (s, e) => {
				UpdateTicks();
				UpdateOffsets();
			};
			bandResizeService.Resizing += bandResizeService_Resizing;
			bandResizeService.ResizeCompleted += (s, e) => guideMarkService.HideGuideMark(((BandResizer)s).BandInfo);
		}
		void UpdateTicks() {
			FrameworkElement pageContent = pageContentProvider.PageContent;
			if(pageContent == null)
				return;
			bool isMetric = DesignProperties.GetIsMetric(pageContent);
			horizontalRulerControl.ViewInfo.UpdateTicks(pageContent.ActualWidth, zoomFactorProvider.ZoomFactor, isMetric);
			verticalRulerControl.ViewInfo.UpdateTicks(pageContent.ActualHeight, zoomFactorProvider.ZoomFactor, isMetric);
		}
		/// <summary>
		/// The provider's location leaves out the rulers' thickness; adding it back gives the page
		/// origin in each ruler's own coordinates.
		/// </summary>
		void UpdateOffsets() {
			Point location = visiblePageAreaProvider.Location;
			horizontalRulerControl.ViewInfo.Offset = location.X + verticalRulerControl.ActualWidth;
			verticalRulerControl.ViewInfo.Offset = location.Y + horizontalRulerControl.ActualHeight;
		}
		/// <summary>
		/// The mark follows the point the resize outline is drawn from (the strip's middle) moved by
		/// the height change, in page units from the page top.
		/// </summary>
		void bandResizeService_Resizing(object sender, ValueChangedEventArgs<double> e) {
			var bandResizer = (BandResizer)sender;
			Point edge = bandResizer.TranslatePoint(new Point(0d, Math.Floor(bandResizer.Height / 2d)), pageContentProvider.PageContent);
			guideMarkService.DrawGuideMark(bandResizer.BandInfo, edge.Y + e.NewValue);
		}
	}
}
