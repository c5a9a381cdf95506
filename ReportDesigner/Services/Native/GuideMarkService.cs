/*
 * Keeps one guide mark per band, keyed by its name and detail path, inside the view info's Source
 * collection. DrawGuideMark creates and registers a mark on first use and then moves it.
 * HideGuideMark removes the mark from both the collection and the dictionary.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class GuideMarkService : IGuideMarkService {
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly GuideMarkViewInfo viewInfo;
		readonly Dictionary<NameDetailPathPair, GuideMark> guideMarks;

		public GuideMarkService(GuideMarkViewInfo viewInfo, IZoomFactorProvider zoomFactorProvider) {
			this.viewInfo = viewInfo;
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			this.zoomFactorProvider = zoomFactorProvider;
			this.guideMarks = new Dictionary<NameDetailPathPair, GuideMark>();
		}
		#region IGuideMarkService Members

		public void DrawGuideMark(NameDetailPathPair bandInfo, double guideMarkPosition) {
			GuideMark guideMark = TryGetGuideMark(bandInfo);
			if(guideMark == null) {
				guideMark = new GuideMark();
				viewInfo.Source.Add(guideMark);
				guideMarks[bandInfo] = guideMark;
			}
			// The position is scaled by zoom and rounded: 40.3 at zoom 1.5 gives 60.45, which
			// becomes 60.
			guideMark.OffsetY = System.Math.Round(guideMarkPosition * zoomFactorProvider.ZoomFactor);
		}

		public void HideGuideMark(NameDetailPathPair bandInfo) {
			GuideMark guideMark = TryGetGuideMark(bandInfo);
			// Hiding a band that has no mark throws, so each Hide must follow a Draw for the same
			// key.
			if(guideMark == null)
				throw new NullReferenceException("guideMark");
			viewInfo.Source.Remove(guideMark);
			guideMarks.Remove(bandInfo);
		}
		#endregion

		GuideMark TryGetGuideMark(NameDetailPathPair controlInfo) {
			GuideMark result = null;
			if(!guideMarks.TryGetValue(controlInfo, out result))
				return null;
			return result;
		}
	}
}
