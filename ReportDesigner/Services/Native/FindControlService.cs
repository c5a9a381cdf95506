using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Finds report elements of the page content by name and detail path, or by a point in
	/// page-content coordinates. Hot areas (every band and control with its bounds) are built on the
	/// first hit test and kept until they are invalidated or the page content changes.
	/// </summary>
	public class FindControlService : IFindControlService {
		readonly IPageContentProvider pageContentProvider;
		List<HotArea> hotAreas;

		public FindControlService(IPageContentProvider pageContentProvider) {
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			this.pageContentProvider = pageContentProvider;
			// Raised once the new content has loaded, so the rebuilt areas get its real layout.
			pageContentProvider.PageContentChanged += (s, e) => InvalidateHotAreas();
		}

		#region IFindControlService Members
		public FrameworkElement Find(string name, string detailPath) {
			FrameworkElement pageContent = pageContentProvider.PageContent;
			if(pageContent == null)
				return null;
			return LayoutHelper.FindElement(pageContent,
				x => x.GetBrickOwnerType().HasValue && x.GetDesignName() == name && x.GetDetailPath() == detailPath);
		}
		public IEnumerable<NameDetailPathPair> FindAllBandInnerControlInfo(FrameworkElement band) {
			List<NameDetailPathPair> controls = new List<NameDetailPathPair>();
			LayoutHelper.ForEachElement(band, x => {
				if(x.GetBrickOwnerType().IsControl())
					controls.Add(new NameDetailPathPair(x.GetDesignName(), x.GetDetailPath()));
			});
			return controls;
		}
		public void InvalidateHotAreas() {
			hotAreas = null;
		}
		public HotArea HitTest(Point point) {
			return HitTest(point, x => true);
		}
		/// <summary>
		/// Returns the innermost matching area that contains the point, or null. Areas are kept in
		/// tree order, parents before their children, so the last match is the innermost one.
		/// </summary>
		public HotArea HitTest(Point point, Predicate<HotArea> predicate) {
			List<HotArea> areas = GetHotAreas();
			for(int i = areas.Count - 1; i >= 0; i--) {
				if(areas[i].Bounds.Contains(point) && predicate(areas[i]))
					return areas[i];
			}
			return null;
		}
		#endregion

		List<HotArea> GetHotAreas() {
			if(hotAreas == null) {
				hotAreas = new List<HotArea>();
				FrameworkElement pageContent = pageContentProvider.PageContent;
				if(pageContent != null)
					LayoutHelper.ForEachElement(pageContent, x => {
						BrickOwnerType? type = x.GetBrickOwnerType();
						// The page itself is no hot area: a point outside every band is an empty spot.
						if(x != pageContent && (type.IsContainer() || type.IsControl()))
							hotAreas.Add(new HotArea(x, new Rect(x.TranslatePoint(new Point(), pageContent), new Size(x.ActualWidth, x.ActualHeight))));
					});
			}
			return hotAreas;
		}
	}
}
