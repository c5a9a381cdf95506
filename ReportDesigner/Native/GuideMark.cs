using System.ComponentModel;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// A mark on the vertical ruler at OffsetY pixels below the page top.
	/// </summary>
	public class GuideMark : INotifyPropertyChanged {
		double offsetY;
		public double OffsetY {
			get { return offsetY; }
			set {
				offsetY = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("OffsetY"));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
