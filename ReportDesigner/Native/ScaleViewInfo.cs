/*
 * Scale model holding an observable Tick collection, set only by the constructor and starting
 * empty, plus a constant font size of 8.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class ScaleViewInfo {
		public static double FontSize {
			get { return 8d; }
		}
		public ObservableCollection<Tick> Source { get; private set; }
		public ScaleViewInfo() {
			Source = new ObservableCollection<Tick>();
		}
	}
}
