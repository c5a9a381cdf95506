using System.Windows.Controls;
using DevExpress.Xpf.ReportDesigner.RulerController;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class RulerControlBase : UserControl {
		public RulerControlBase() {
			this.SizeChanged += new SizeChangedEventHandler(RulerControl_SizeChanged);
		}
		public RulerViewInfo ViewInfo {
			get {
				return (RulerViewInfo)DataContext;
			} 
			set {
				DataContext = value;
			}
		}
		/// <summary>
		/// Derived rulers override this; the base returns null, and the size handler dereferences
		/// it.
		/// </summary>
		protected virtual ScrollViewer ScrollContainer {
			get { return null; }
		}
		/// <summary>
		/// On every resize the scroll info is refreshed and the clip is rebuilt from the actual
		/// size so ticks never draw outside the ruler.
		/// </summary>
		void RulerControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			ScrollContainer.InvalidateScrollInfo();
			Clip = new RectangleGeometry() { Rect = new Rect(0, 0, ActualWidth, ActualHeight) };
		}
	}
}
