/*
 * Builds the ruler above the page as a 20-pixel-high horizontal scale on a canvas, inside a scroll
 * viewer whose scrollbars are hidden.
 */
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.ReportDesigner.RulerController;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The ruler above the page: its scale starts at the page's left edge (ViewInfo.Offset).
	/// </summary>
	public class HorizontalRulerControl : RulerControlBase {
		readonly ScrollViewer scrollContainer;
		public HorizontalRulerControl() {
			Height = 20d;
			ViewInfo = new RulerViewInfo();
			var scale = new HorizontalScaleControl { ViewInfo = ViewInfo.ScaleViewInfo };
			// Binding Canvas.Left to Offset shifts the whole scale whenever the offset changes: a
			// page at X 30 beside a 20-wide vertical ruler puts the scale at 50.
			scale.SetBinding(Canvas.LeftProperty, new Binding("Offset") { Source = ViewInfo });
			scrollContainer = new ScrollViewer {
				HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
				VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
				Content = new Canvas { Children = { scale } }
			};
			Content = scrollContainer;
		}
		/// <summary>
		/// The base class gets this scroll viewer through here.
		/// </summary>
		protected override ScrollViewer ScrollContainer {
			get { return scrollContainer; }
		}
	}
}
