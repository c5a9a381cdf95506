using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Finds report elements of the page content by name and detail path, or by position.
	/// </summary>
	public interface IFindControlService {
		FrameworkElement Find(string name, string detailPath);
		IEnumerable<NameDetailPathPair> FindAllBandInnerControlInfo(FrameworkElement band);
		void InvalidateHotAreas();
		HotArea HitTest(Point point);
		HotArea HitTest(Point point, Predicate<HotArea> predicate);
	}
}
