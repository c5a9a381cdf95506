/*
 * Runs the report wizard in a modal overlay window and hands the finished model to a service
 * client, which creates the report asynchronously. Start fills a container with the client, the
 * label repository, the pick manager, the column cache and the pages with their views, then starts
 * the wizard on WelcomePage. On completion the window shows a wait indicator while
 * AddNewReportAsync runs. The client's callback hides the window and raises Completed with the
 * client's result, while cancellation hides the window and raises Completed straight away.
 */
using System;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.WizardFramework;
using DevExpress.Data.XtraReports.Labels;
using DevExpress.Data.XtraReports.ServiceModel;
using DevExpress.Data.XtraReports.Wizard;
using DevExpress.Data.XtraReports.Wizard.Presenters;
using DevExpress.Data.XtraReports.Wizard.Views;
using DevExpress.Utils.IoC;
using DevExpress.Xpf.Core.WizardFramework;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.ReportWizard.PickManager;
using DevExpress.Xpf.ReportDesigner.ReportWizard.Views;

namespace DevExpress.Xpf.ReportDesigner.Services {
    public class ReportWizardLauncherService : IReportWizardLauncherService {
        /// <summary>
        /// One overlay window is created with the service and reused by every Start call.
        /// </summary>
        readonly OverlayWindow window = new OverlayWindow();
        /// <summary>
        /// The client is kept so that wizard_Completed can call it after Start has set it up.
        /// </summary>
        IReportWizardServiceClient client;
        public event EventHandler<ScalarOperationCompletedEventArgs<string>> Completed;

        /// <summary>
        /// Thirteen page types are registered as themselves, and each of thirteen view interfaces
        /// is mapped to its view. Derived classes can override this to change those mappings.
        /// </summary>
        protected virtual void RegisterPagesAndViews(IntegrityContainer container) {
            container.RegisterType<SelectDataSourcePage>();
            container.RegisterType<SelectDataMemberPage>();
            container.RegisterType<SelectColumnsPage>();
            container.RegisterType<WelcomePage>();
            container.RegisterType<ChooseReportTypePage>();
            container.RegisterType<AddGroupingLevelPage>();
            container.RegisterType<ChooseSummaryOptionsPage>();
            container.RegisterType<ChooseReportLayoutPage>();
            container.RegisterType<ChooseReportStylePage>();
            container.RegisterType<SetReportTitlePage>();
            container.RegisterType<SelectLabelTypePage>();
            container.RegisterType<CustomizeLabelPage>();
            container.RegisterType<SelectHierarchicalDataSourceColumnsPage>();
            container.RegisterType<ISelectDataSourcePageView, SelectDataSourcePageView>();
            container.RegisterType<ISelectDataMemberPageView, SelectDataMemberPageView>();
            container.RegisterType<ISelectColumnsPageView, SelectColumnsPageView>();
            container.RegisterType<IWelcomePageView, WelcomePageView>();
            container.RegisterType<IChooseReportTypePageView, ChooseReportTypePageView>();
            container.RegisterType<IAddGroupingLevelPageView, AddGroupingLevelPageView>();
            container.RegisterType<IChooseSummaryOptionsPageView, ChooseSummaryOptionsPageView>();
            container.RegisterType<IChooseReportLayoutPageView, ChooseReportLayoutPageView>();
            container.RegisterType<IChooseReportStylePageView, ChooseReportStylePageView>();
            container.RegisterType<ISetReportTitlePageView, SetReportTitlePageView>();
            container.RegisterType<ISelectLabelTypePageView, SelectLabelTypePageView>();
            container.RegisterType<ICustomizeLabelPageView, CustomizeLabelPageView>();
            container.RegisterType<ISelectHierarchicalDataSourceColumnsPageView, SelectHierarchicalDataSourceColumnsPageView>();
        }
        public void Start(IReportWizardServiceClient client) {
            DevExpress.Utils.Guard.ArgumentNotNull(client, "client");
            this.client = client;
            var container = new IntegrityContainer();
            container.RegisterInstance(client);
            container.RegisterInstance<ILabelProductRepository>(new LabelProductRepositoryFactory().Create());
            container.RegisterType<DevExpress.Data.Browsing.Design.PickManagerBase, ReportWizardPickManager>();
            container.RegisterType<IColumnInfoCache, ColumnInfoCache>();
            // Pages and views are registered after the shared services, so all of them are in
            // place before the wizard is built.
            RegisterPagesAndViews(container);
            var wizardView = new WizardView();
            var wizard = new Wizard<ReportModel>(wizardView, new ReportModel(), container);
            wizard.SetStartPage(typeof(WelcomePage));
            wizard.Cancelled += wizard_Cancelled;
            wizard.Completed += wizard_Completed;
            window.Content = new InfoPanel { Content = wizardView };
            window.ShowDialog();
        }
        void wizard_Completed(object sender, EventArgs e) {
            // The wait indicator replaces the wizard view until the client reports back.
            window.Content = new Core.WaitIndicator { DeferedVisibility = true };
            // The handler is added once per completion and removes itself in
            // client_AddNewReportCompleted, so repeated runs do not stack handlers.
            client.AddNewReportCompleted += client_AddNewReportCompleted;
            var wizard = (Wizard<ReportModel>)sender;
            client.AddNewReportAsync(wizard.GetResultModel(), null);
        }
        void client_AddNewReportCompleted(object sender, ScalarOperationCompletedEventArgs<string> e) {
            ((IReportWizardServiceClient)sender).AddNewReportCompleted -= client_AddNewReportCompleted;
            // The content is cleared before hiding, so the wait indicator does not stay in the
            // reused window.
            window.Content = null;
            window.Hide();
            RaiseCompleted(e);
        }
        void wizard_Cancelled(object sender, EventArgs e) {
            window.Hide();
            // Cancellation never calls the client. The arguments built here carry nulls and a true
            // flag instead of a client result.
            RaiseCompleted(new ScalarOperationCompletedEventArgs<string>(null, null, true, null));
        }
        /// <summary>
        /// The null check lets the service run with no Completed subscribers.
        /// </summary>
        void RaiseCompleted(ScalarOperationCompletedEventArgs<string> args) {
            if(Completed != null)
                Completed(this, args);
        }
    }
}
