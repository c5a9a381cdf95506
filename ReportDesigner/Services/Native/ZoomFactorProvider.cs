/*
 * Gives the view model's percentage Zoom as a factor, so 125 becomes 1.25. ZoomFactorChanged is
 * raised, with this provider as sender, each time the Zoom property reports a change.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
    public class ZoomFactorProvider : IZoomFactorProvider {
        readonly ReportDesignerViewModel viewModel;
        public ZoomFactorProvider(ReportDesignerViewModel viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            viewModel.PropertyChanged += (o, e) => { if(e.PropertyName == "Zoom" && ZoomFactorChanged != null) ZoomFactorChanged(this, EventArgs.Empty); };
        }
        public double ZoomFactor {
            get { return viewModel.Zoom / 100.0; }
        }
        public event EventHandler ZoomFactorChanged;
    }
}
