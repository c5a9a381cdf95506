// Hosts the stand-in report service (see ReportService.cs) at http://127.0.0.1:{port}/: the
// endpoints ReportService (the most derived report contract the service implements) and
// WizardService (the wizard contract), and the exported documents at ExportedDocuments/{exportId}.
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using DevExpress.Data.XtraReports.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel;

namespace DevExpress.XtraReports.Service {
	public class ReportServiceHost : IDisposable {
		readonly ServiceHost host;
		readonly HttpListener exportedDocumentsListener = new HttpListener();

		public ReportServiceHost(int port, string reportsFolder) {
			BaseAddress = new Uri(string.Format("http://127.0.0.1:{0}/", port));
			Service = new ReportService(reportsFolder);
			host = new ServiceHost(Service);
			// All contracts listen at the base address and take the messages addressed to their
			// endpoint's address below it, with an exact host name: so the service listens on
			// 127.0.0.1 alone, also under Mono, which serves only one listen address of a port.
			// Uploaded chunks arrive base64-encoded, larger than the clients' chunk size, so the
			// service accepts any message size.
			BasicHttpBinding binding = new BasicHttpBinding {
				MaxBufferSize = int.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				ReaderQuotas = XmlDictionaryReaderQuotas.Max,
				HostNameComparisonMode = HostNameComparisonMode.Exact
			};
			Type reportContract = typeof(ReportService).GetInterfaces()
				.Where(type => typeof(IAsyncReportService).IsAssignableFrom(type))
				.OrderByDescending(type => type.GetInterfaces().Length).First();
			AddEndpoint(reportContract, binding, ReportServiceAddress);
			if(Service is IAsyncReportWizardService)
				AddEndpoint(typeof(IAsyncReportWizardService), binding, WizardServiceAddress);
			exportedDocumentsListener.Prefixes.Add(new Uri(BaseAddress, "ExportedDocuments/").ToString());
		}
		public ReportService Service { get; private set; }
		public Uri BaseAddress { get; private set; }
		public Uri ReportServiceAddress { get { return new Uri(BaseAddress, "ReportService"); } }
		public Uri WizardServiceAddress { get { return new Uri(BaseAddress, "WizardService"); } }
		void AddEndpoint(Type contract, Binding binding, Uri address) {
			host.AddServiceEndpoint(contract, binding, address, BaseAddress);
		}
		public void Open() {
			host.Open();
			exportedDocumentsListener.Start();
			new Thread(ServeExportedDocuments) { IsBackground = true }.Start();
		}
		void ServeExportedDocuments() {
			while(true) {
				HttpListenerContext context;
				try {
					context = exportedDocumentsListener.GetContext();
				} catch(HttpListenerException) {
					return;
				} catch(ObjectDisposedException) {
					return;
				}
				string contentType;
				byte[] document = Service.GetExportedDocument(context.Request.Url.Segments.Last(), out contentType);
				if(document == null)
					context.Response.StatusCode = (int)HttpStatusCode.NotFound;
				else {
					context.Response.ContentType = contentType;
					context.Response.OutputStream.Write(document, 0, document.Length);
				}
				context.Response.Close();
			}
		}
		/// <summary>
		/// Stops at once, without waiting for the clients' open connections.
		/// </summary>
		public void Dispose() {
			exportedDocumentsListener.Close();
			host.Abort();
		}
	}
}
