/*
 * Supplies the generic service client factory with a way to wrap each created channel.
 */
using DevExpress.Data.Utils.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.ServiceModel {
	public class ReportDesignerServiceClientFactory : ServiceClientFactory<IReportDesignerServiceClient, IAsyncReportDesignerService>, IReportDesignerServiceClientFactory {
		/// <summary>
		/// Each call returns a new ReportDesignerServiceClient around the given channel.
		/// </summary>
		protected override IReportDesignerServiceClient CreateClient(IAsyncReportDesignerService channel) {
			return new ReportDesignerServiceClient(channel);
		}
	}
}
