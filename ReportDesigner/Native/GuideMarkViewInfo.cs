/*
 * Holds one observable list of guide marks, created empty, so bound views see marks added or
 * removed.
 */
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class GuideMarkViewInfo {
		public GuideMarkViewInfo() {
			Source = new ObservableCollection<GuideMark>();
		}
		public ObservableCollection<GuideMark> Source { get; private set; }
	}
}
