/*
 * Horizontal scale control whose markup loads in InitializeComponent, with ViewInfo-to-DataContext
 * handling inherited from ScaleControlBase.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public partial class HorizontalScaleControl : ScaleControlBase {
		public HorizontalScaleControl() {
			InitializeComponent();
		}
	}
}
