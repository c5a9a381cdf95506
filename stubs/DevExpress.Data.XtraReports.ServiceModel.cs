// Stand-in for the outside report wizard service model: the wizard's WCF contract, its client, and the
// factory that makes the client for a report service.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Data.XtraReports.Wizard;

namespace DevExpress.Data.XtraReports.ServiceModel {
	[ServiceContract]
	public interface IAsyncReportWizardService {
		/// <summary>
		/// Creates a report from the wizard's model; the result is the new report's name.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginAddNewReport(ReportModel model, AsyncCallback callback, object asyncState);
		string EndAddNewReport(IAsyncResult ar);
		/// <summary>
		/// Lists the tables and views of the service's data sources.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetDataMembers(AsyncCallback callback, object asyncState);
		TableInfo[] EndGetDataMembers(IAsyncResult ar);
	}
	public interface IReportWizardServiceClient {
		event EventHandler<ScalarOperationCompletedEventArgs<string>> AddNewReportCompleted;
		event EventHandler<ScalarOperationCompletedEventArgs<TableInfo[]>> GetDataMembersCompleted;
		void AddNewReportAsync(ReportModel model, object asyncState);
		void GetDataMembersAsync(object asyncState);
	}
	public class ReportWizardServiceClient : ServiceClientBase, IReportWizardServiceClient {
		EventHandler<ScalarOperationCompletedEventArgs<string>> addNewReportCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<TableInfo[]>> getDataMembersCompleted;
		public ReportWizardServiceClient(IAsyncReportWizardService channel)
			: base((IChannel)channel) {
		}
		protected new IAsyncReportWizardService Channel { get { return (IAsyncReportWizardService)base.Channel; } }
		public event EventHandler<ScalarOperationCompletedEventArgs<string>> AddNewReportCompleted {
			add { addNewReportCompleted += value; }
			remove { addNewReportCompleted -= value; }
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<TableInfo[]>> GetDataMembersCompleted {
			add { getDataMembersCompleted += value; }
			remove { getDataMembersCompleted -= value; }
		}
		public void AddNewReportAsync(ReportModel model, object asyncState) {
			Channel.BeginAddNewReport(model, ar => EndScalarOperation(ar, Channel.EndAddNewReport, addNewReportCompleted), asyncState);
		}
		public void GetDataMembersAsync(object asyncState) {
			Channel.BeginGetDataMembers(ar => EndScalarOperation(ar, Channel.EndGetDataMembers, getDataMembersCompleted), asyncState);
		}
	}
	public class ReportWizardServiceClientFactory : ServiceClientFactory<IReportWizardServiceClient, IAsyncReportWizardService> {
		/// <summary>
		/// The last segment of a report service's address that names its wizard endpoint.
		/// </summary>
		public const string WizardEndpointName = "WizardService";
		/// <summary>
		/// Makes the client for the wizard endpoint beside a report service's endpoint: the last segment
		/// of serviceUri (as ".../ReportService") is replaced by WizardEndpointName.
		/// </summary>
		public IReportWizardServiceClient CreateForReportService(string serviceUri) {
			Uri uri = new Uri(serviceUri);
			return Create(new EndpointAddress(new Uri(uri, WizardEndpointName)));
		}
		protected override IReportWizardServiceClient CreateClient(IAsyncReportWizardService channel) {
			return new ReportWizardServiceClient(channel);
		}
	}
}
