using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.ReportDesigner.RulerController;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The ruler left of the page: its scale and the band guide marks start at the page's top edge
	/// (ViewInfo.Offset).
	/// </summary>
	public class VerticalRulerControl : RulerControlBase {
		readonly ScrollViewer scrollContainer;
		public VerticalRulerControl() {
			Width = 20d;
			ViewInfo = new RulerViewInfo();
			GuideMarkViewInfo = new GuideMarkViewInfo();
			var page = new Canvas { Children = { new VerticalScaleControl { ViewInfo = ViewInfo.ScaleViewInfo }, new VerticalGuideMarkControl { ViewInfo = GuideMarkViewInfo } } };
			page.SetBinding(Canvas.TopProperty, new Binding("Offset") { Source = ViewInfo });
			scrollContainer = new ScrollViewer {
				HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
				VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
				Content = new Canvas { Children = { page } }
			};
			Content = scrollContainer;
		}
		public GuideMarkViewInfo GuideMarkViewInfo { get; private set; }
		protected override ScrollViewer ScrollContainer {
			get { return scrollContainer; }
		}
	}
}
