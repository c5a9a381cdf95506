/*
 * Creates an export service client for a given endpoint address.
 */
using System.ServiceModel;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public interface IExportServiceClientFactory {
		IExportServiceClient Create(EndpointAddress remoteAddress);
	}
}
