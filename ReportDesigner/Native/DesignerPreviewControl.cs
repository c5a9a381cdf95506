/*
 * Hosts the report designer surface. When a ReportDesignerViewModel is assigned, the control
 * passes it to the scrollable page view and registers the rulers, the visible-area provider and
 * the guide-mark service in the model's DesignServices container. It also subscribes once to the
 * page content provider so that the first content change moves keyboard focus to the page view.
 * The previous model is unsubscribed before the new one is wired up. On load outside design mode,
 * the control focuses the browser plug-in.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Utils;
using DevExpress.Utils.IoC;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Native.Services;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public partial class DesignerPreviewControl : UserControl {
		public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register("Model", typeof(ReportDesignerViewModel), typeof(DesignerPreviewControl), new PropertyMetadata(null, ModelChangedCallback));

		/// <summary>
		/// Static callback required by the dependency property system; it forwards both the old and
		/// new model to the instance.
		/// </summary>
		static void ModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((DesignerPreviewControl)d).OnModelChanged((ReportDesignerViewModel)e.OldValue, (ReportDesignerViewModel)e.NewValue);
		}

		public ReportDesignerViewModel Model {
			get { return (ReportDesignerViewModel)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// The parameterless constructor lets XAML create the control, using the default service to
		/// detect design mode.
		/// </summary>
		public DesignerPreviewControl() : this(new DesignerPropertiesService()) {
		}
		public DesignerPreviewControl(IDesignerPropertiesService designerPropertiesService) {
			this.InitializeComponent();
			Loaded += (s, e) => {
				if(!designerPropertiesService.GetIsInDesignMode(this))
					HtmlPage.Plugin.Focus();
			};
		}
		void OnModelChanged(ReportDesignerViewModel oldModel, ReportDesignerViewModel newModel) {
			Model = newModel;
			designerScrollablePageView.Model = newModel;
			// Detaching from the old model's provider stops a replaced model from moving focus in
			// this control.
			if(oldModel != null)
				oldModel.DesignServices.Resolve<IPageContentProvider>().PageContentChanged -= DesignerPreviewControl_PageContentChanged;
			if(newModel != null) {
				InitializeDesignServices(Model.DesignServices);
				Model.DesignServices.Resolve<IPageContentProvider>().PageContentChanged += DesignerPreviewControl_PageContentChanged;
			}
		}
		/// <summary>
		/// The handler unsubscribes itself, so focus moves to the page view only on the first
		/// content change after a model is assigned.
		/// </summary>
		void DesignerPreviewControl_PageContentChanged(object sender, EventArgs e) {
			Model.DesignServices.Resolve<IPageContentProvider>().PageContentChanged -= DesignerPreviewControl_PageContentChanged;
			designerScrollablePageView.Focus();
		}
		void InitializeDesignServices(IntegrityContainer designServices) {
			designServices.RegisterInstance<ITopLevelVisualProvider>(new TopLevelVisualProvider(this));
			designServices.RegisterInstance<HorizontalRulerControl>(horzRuler);
			designServices.RegisterInstance<VerticalRulerControl>(vertRuler);
			designServices.RegisterType<IRulerService, RulerService>();
			// VisiblePageAreaProvider and GuideMarkService take the rulers registered above and
			// the container's IZoomFactorProvider, so IZoomFactorProvider must already be
			// resolvable here.
			designServices.RegisterInstance<IVisiblePageAreaProvider>(new VisiblePageAreaProvider(designerScrollablePageView, Model, horzRuler, vertRuler));
			designServices.RegisterInstance<IGuideMarkService>(new GuideMarkService(vertRuler.GuideMarkViewInfo, designServices.Resolve<IZoomFactorProvider>()));
			// Resolving IRulerService here creates RulerService immediately instead of on first
			// use.
			designServices.Resolve<IRulerService>();
		}
	}
}
