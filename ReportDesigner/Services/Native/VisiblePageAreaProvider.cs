/*
 * Turns the scrollable page view's location and size events and the view model's Zoom changes into
 * three plain change events. It also reports the viewport size and a page location corrected for
 * the rulers, which SmartTagService uses to place its overlays. Each event passes on the original
 * sender with EventArgs.Empty, so the original event data is dropped.
 */
using System;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
    public class VisiblePageAreaProvider : IVisiblePageAreaProvider {
        readonly DesignerScrollablePageView designerScrollablePageView;
        readonly HorizontalRulerControl horizontalRulerControl;
        readonly VerticalRulerControl verticalRulerControl;
        /// <summary>
        /// The view model is used only for its zoom notifications and is not stored.
        /// </summary>
        public VisiblePageAreaProvider(DesignerScrollablePageView designerScrollablePageView, ReportDesignerViewModel reportDesignerViewModel, HorizontalRulerControl horizontalRulerControl, VerticalRulerControl verticalRulerControl) {
            Guard.ArgumentNotNull(designerScrollablePageView, "designerScrollablePageView");
            Guard.ArgumentNotNull(reportDesignerViewModel, "reportDesignerViewModel");
            Guard.ArgumentNotNull(horizontalRulerControl, "horizontalRulerControl");
            Guard.ArgumentNotNull(verticalRulerControl, "verticalRulerControl");
            this.designerScrollablePageView = designerScrollablePageView;
            this.horizontalRulerControl = horizontalRulerControl;
            this.verticalRulerControl = verticalRulerControl;
            designerScrollablePageView.PageLocationChanged += scrollablePageView_PageLocationChanged;
            designerScrollablePageView.PageVisualSizeChanged += scrollablePageView_PageVisualSizeChanged;
            reportDesignerViewModel.PropertyChanged += reportDesignerViewModel_PropertyChanged;
        }

        /// <summary>
        /// Only the Zoom property is forwarded, and every other property change is ignored.
        /// </summary>
        void reportDesignerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if(e.PropertyName == "Zoom" && ZoomChanged != null)
                ZoomChanged(sender, EventArgs.Empty);
        }

        void scrollablePageView_PageVisualSizeChanged(object sender, PageVisualSizeChangedEventArgs e) {
            if(SizeChanged != null)
                SizeChanged(sender, EventArgs.Empty);
        }

        void scrollablePageView_PageLocationChanged(object sender, PageLocationChangedEventArgs e) {
            if(LocationChanged != null)
                LocationChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// This is the size of the viewport, not of the page.
        /// </summary>
        public Size AvailableSize {
            get { return new Size(designerScrollablePageView.ViewportWidth, designerScrollablePageView.ViewportHeight); }
        }
        /// <summary>
        /// The rulers' thickness is taken off a copy of PageLocation. For example, (120, 80) with a
        /// 20-wide vertical ruler and an 18-high horizontal ruler gives (100, 62).
        /// </summary>
        public Point Location {
            get {
                var location = designerScrollablePageView.PageLocation;
                location.X -= verticalRulerControl.ActualWidth;
                location.Y -= horizontalRulerControl.ActualHeight;
                return location;
            }
        }
        public event EventHandler LocationChanged;
        public event EventHandler SizeChanged;
        public event EventHandler ZoomChanged;
    }
}
