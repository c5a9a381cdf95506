/*
 * Tracks a vertical drag on a band resizer and commits the resulting band height change when the
 * drag ends. StartResizing resets the accumulated offsets and draws a captured strip of the
 * top-level visual at the resizer's midline. Resize adds each drag delta, clamps the total to the
 * resizer's minimum and moves the strip. EndResizing erases the strip, raises ResizeCompleted and
 * commits only a nonzero change. The calls must come in that order, because Resize and EndResizing
 * read the fields that StartResizing sets. The service also holds the list of resizers that the
 * page decorator registers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Utils;
namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class BandResizeService : IBandResizeService {
		const string BAND_RESIZE_SERVICE_CAPTURE_ID = "BAND_RESIZE_SERVICE_CAPTURE_ID";
		readonly ICapturePaintService capturePaintService;
		readonly ITopLevelVisualProvider topLevelVisualProvider;
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly IChangeService changeService;
		readonly List<BandResizer> bandResizerList = new List<BandResizer>();
		ICapturePaintService CapturePaintService {
			get { return capturePaintService; }
		}
		UIElement TopLevelVisual {
			get { return topLevelVisualProvider.GetTopLevelVisual(); }
		}
		double ZoomFactor {
			get { return zoomFactorProvider.ZoomFactor; }
		}

		/// <summary>
		/// resizeYChange is the raw sum of drag deltas and heightChange is that sum after clamping;
		/// resizeYStart and x are where the strip starts, in top-level coordinates.
		/// </summary>
		double resizeYChange;
		double resizeYStart;
		double heightChange;
		double x;
		Size captureSize;

		public BandResizeService(ICapturePaintService capturePaintService,
			ITopLevelVisualProvider topLevelVisualProvider,
			IZoomFactorProvider zoomFactorProvider,
			IChangeService changeService) {
			Guard.ArgumentNotNull(capturePaintService, "capturePaintService");
			Guard.ArgumentNotNull(topLevelVisualProvider, "topLevelVisualProvider");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			Guard.ArgumentNotNull(changeService, "changeService");

			this.capturePaintService = capturePaintService;
			this.topLevelVisualProvider = topLevelVisualProvider;
			this.zoomFactorProvider = zoomFactorProvider;
			this.changeService = changeService;
		}


		#region IBandResizeService Members
		public event EventHandler<ValueChangedEventArgs<double>> Resizing;
		public event EventHandler<ValueChangedEventArgs<double>> ResizeCompleted;

		public void StartResizing(BandResizer bandResizer) {
			resizeYChange = 0d;
			heightChange = 0d;
			// Midline of the resizer: for Height 3, Floor(1.5) = 1, so the point (0, 1) is
			// translated into the top-level visual.
			Point translatedPoint = bandResizer.TranslatePoint(new Point(0, System.Math.Floor(bandResizer.Height / 2d)), TopLevelVisual);
			resizeYStart = translatedPoint.Y;
			x = translatedPoint.X;
			// The strip is 1/ZoomFactor high, for example 0.5 at zoom 2.
			captureSize = new Size(bandResizer.ActualWidth, 1d / zoomFactorProvider.ZoomFactor);
			this.CapturePaintService.Draw(BAND_RESIZE_SERVICE_CAPTURE_ID, translatedPoint, TopLevelVisual, captureSize);
			OnResizing(bandResizer, heightChange);
		}
		public void Resize(BandResizer bandResizer, double verticalChange) {
			resizeYChange += verticalChange;
			// Clamps so a band cannot shrink below zero height: with MinHeightChange -40 and an
			// accumulated -55, heightChange becomes -40.
			heightChange = System.Math.Max(bandResizer.MinHeightChange, resizeYChange);
			// The clamped change is scaled by ZoomFactor before it is added to the start, so a
			// change of 10 at zoom 1.5 moves the strip 15 down.
			this.CapturePaintService.Change(BAND_RESIZE_SERVICE_CAPTURE_ID, new Point(x, resizeYStart + heightChange * this.ZoomFactor),
				TopLevelVisual, captureSize);
			OnResizing(bandResizer, heightChange);
		}
		public void EndResizing(BandResizer bandResizer, Side side) {
			this.CapturePaintService.Erase(BAND_RESIZE_SERVICE_CAPTURE_ID);
			OnResizeCompleted(bandResizer, heightChange);
			// ResizeCompleted fires even when nothing changed, but a zero change is never sent to
			// the change service.
			if(heightChange != 0d)
				AcceptChanges(bandResizer.BandInfo.Name, side);
		}

		public IEnumerable<BandResizer> GetBandResizers() {
			return bandResizerList;
		}
		public void ClearBandResizers() {
			bandResizerList.Clear();
		}
		public void AddBandResizer(BandResizer bandResizer) {
			// Duplicates are ignored, so registering the same resizer twice leaves one entry.
			if(bandResizerList.Contains(bandResizer))
				return;
			bandResizerList.Add(bandResizer);
		}
		#endregion
		void AcceptChanges(string bandName, Side side) {
			// Only the height argument is nonzero. Side.Bottom passes heightChange unchanged and
			// any other side negates it, so dragging a Top-side resizer down by 10 sends -10.
			changeService.Resize(bandName, 0d, 0d, 0d, side == Side.Bottom ? heightChange : -heightChange);
			changeService.CommitChanges();
		}
		void OnResizeCompleted(BandResizer bandResizer, double change) {
			// Both events pass NaN as the old value, so only the new value carries the change.
			if(ResizeCompleted != null)
				ResizeCompleted(bandResizer, new ValueChangedEventArgs<double>(double.NaN, change));
		}

		void OnResizing(BandResizer bandResizer, double change) {
			if(Resizing != null)
				Resizing(bandResizer, new ValueChangedEventArgs<double>(double.NaN, change));
		}
	}
}
