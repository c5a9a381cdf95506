using System.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.ServiceModel {
	/// <summary>
	/// Makes designer service clients for an endpoint.
	/// </summary>
	public interface IReportDesignerServiceClientFactory {
		IReportDesignerServiceClient Create(EndpointAddress remoteAddress);
	}
}
