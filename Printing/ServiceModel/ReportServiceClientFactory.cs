/*
 * Gives the generic service client factory a way to wrap each report channel in a
 * ReportServiceClient.
 */
namespace DevExpress.Xpf.Printing.ServiceModel {
	using DevExpress.Data.Utils.ServiceModel;
	public class ReportServiceClientFactory : ServiceClientFactory<IReportServiceClient, IAsyncReportService>, IReportServiceClientFactory {
		protected override IReportServiceClient CreateClient(IAsyncReportService channel) {
			return new ReportServiceClient(channel);
		}
	}
}
