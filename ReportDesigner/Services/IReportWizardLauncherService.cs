using System;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Runs the report wizard; Completed carries the service's result.
	/// </summary>
	public interface IReportWizardLauncherService {
		event EventHandler<ScalarOperationCompletedEventArgs<string>> Completed;
		void Start(IReportWizardServiceClient client);
	}
}
