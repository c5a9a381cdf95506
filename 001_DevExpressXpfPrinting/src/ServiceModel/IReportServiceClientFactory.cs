using System.ServiceModel;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public interface IReportServiceClientFactory {
		IReportServiceClient Create(EndpointAddress remoteAddress);
	}
}
