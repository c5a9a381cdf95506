/*
 * Turns an asynchronous export service channel into an export client by wrapping it in a new
 * ExportServiceClient.
 */
using DevExpress.Data.Utils.ServiceModel;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public class ExportServiceClientFactory : ServiceClientFactory<IExportServiceClient, IAsyncExportService>, IExportServiceClientFactory {
		public ExportServiceClientFactory() {
		}
		/// <summary>
		/// Each call creates a separate wrapper around the given channel.
		/// </summary>
		protected override IExportServiceClient CreateClient(IAsyncExportService channel) {
			return new ExportServiceClient(channel);
		}
	}
}
