/*
 * Exposes a report service's Begin/End channel calls as method-plus-event pairs for building
 * reports, fetching pages and document data, and printing. Each XxxAsync method builds a callback
 * that hands the IAsyncResult, the channel's matching End method and the current handler field to
 * a helper from the base class, then starts the Begin call. Value-returning operations go through
 * EndScalarOperation with typed event args, while the stop calls return nothing and go through
 * EndVoidOperation. A build yields a DocumentId that the later status, page, data and print calls
 * take, and a print yields a PrintId used the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using DevExpress.Xpf.Printing.XamlExport;
namespace DevExpress.Xpf.Printing.ServiceModel {
	using DevExpress.Data.Utils.ServiceModel;
	using DevExpress.XtraReports.ServiceModel.DataContracts;
	using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
	/// <summary>
	/// Wraps an asynchronous report service channel, pairing each Begin call with a Completed event
	/// that is raised when the matching End call finishes, in the context the client was made in.
	/// </summary>
	public class ReportServiceClient : ExportServiceClient, IReportServiceClient {
		/// <summary>
		/// Backing delegates for the public events; the completion callbacks read these fields
		/// directly because an event with custom add/remove accessors cannot be used as a delegate
		/// value.
		/// </summary>
		EventHandler<ScalarOperationCompletedEventArgs<ReportInformation>> getReportInformationCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> startBuildCompleted;
		EventHandler<AsyncCompletedEventArgs> stopBuildCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<BuildStatus>> getBuildStatusCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<string>> getPageCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<DocumentData>> getDocumentDataCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<PrintId>> startPrintCompleted;
		EventHandler<AsyncCompletedEventArgs> stopPrintCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<PrintStatus>> getPrintStatusCompleted;
		EventHandler<ScalarOperationCompletedEventArgs<byte[]>> getPrintDocumentCompleted;
		/// <summary>
		/// Always yields the default XamlCompatibility value, so GetPageAsync sends that same value
		/// on every request; it is not virtual, so derived classes cannot change it.
		/// </summary>
		protected XamlCompatibility XamlCompatibility { get { return default(XamlCompatibility); } }
		/// <summary>
		/// Hides the base Channel with the report-specific interface, casting on each access; the
		/// constructor passes an IAsyncReportService to the base.
		/// </summary>
		protected new IAsyncReportService Channel { get { return (IAsyncReportService)base.Channel; } }
		public ReportServiceClient(IAsyncReportService channel) : base(channel) {
		}
		public void GetReportInformationAsync(string reportName, object asyncState) {
			// The field is read when the callback runs, not when the call starts, so a handler
			// subscribed after GetReportInformationAsync but before completion still receives the
			// result.
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<ReportInformation>(ar, Channel.EndGetReportInformation, getReportInformationCompleted);
			};
			// asyncState goes to the Begin call as the standard APM state object, carried on the
			// IAsyncResult the callback receives.
			Channel.BeginGetReportInformation(reportName, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<ReportInformation>> GetReportInformationCompleted {
			add { getReportInformationCompleted += value; }
			remove { getReportInformationCompleted -= value; }
		}
		/// <summary>
		/// Starts a server-side build; the DocumentId delivered through StartBuildCompleted is the
		/// key for the stop, status, page, document data and print calls below.
		/// </summary>
		public void StartBuildAsync(string reportName, IEnumerable<ReportParameter> parameters, byte[] serializedPageData, byte[] watermark, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<DocumentId>(ar, Channel.EndStartBuild, startBuildCompleted);
			};
			Channel.BeginStartBuild(reportName, parameters, serializedPageData, watermark, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> StartBuildCompleted {
			add { startBuildCompleted += value; }
			remove { startBuildCompleted -= value; }
		}
		public void StopBuildAsync(DocumentId documentId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				// Stop calls have no result, so completion goes through EndVoidOperation with
				// plain AsyncCompletedEventArgs instead of a typed scalar.
				EndVoidOperation(ar, Channel.EndStopBuild, stopBuildCompleted);
			};
			Channel.BeginStopBuild(documentId, onCompleted, asyncState);
		}
		public event EventHandler<AsyncCompletedEventArgs> StopBuildCompleted {
			add { stopBuildCompleted += value; }
			remove { stopBuildCompleted -= value; }
		}
		public void GetBuildStatusAsync(DocumentId documentId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<BuildStatus>(ar, Channel.EndGetBuildStatus, getBuildStatusCompleted);
			};
			Channel.BeginGetBuildStatus(documentId, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<BuildStatus>> GetBuildStatusCompleted {
			add { getBuildStatusCompleted += value; }
			remove { getBuildStatusCompleted -= value; }
		}
		public void GetPageAsync(DocumentId documentId, int pageIndex, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<string>(ar, Channel.EndGetPage, getPageCompleted);
			};
			// pageIndex is passed to the service unchanged, along with XamlCompatibility; the page
			// comes back as a string in GetPageCompleted.
			Channel.BeginGetPage(documentId, pageIndex, XamlCompatibility, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<string>> GetPageCompleted {
			add { getPageCompleted += value; }
			remove { getPageCompleted -= value; }
		}
		public void GetDocumentDataAsync(DocumentId documentId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<DocumentData>(ar, Channel.EndGetDocumentData, getDocumentDataCompleted);
			};
			Channel.BeginGetDocumentData(documentId, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<DocumentData>> GetDocumentDataCompleted {
			add { getDocumentDataCompleted += value; }
			remove { getDocumentDataCompleted -= value; }
		}
		/// <summary>
		/// Starts printing a built document; the returned PrintId drives StopPrintAsync,
		/// GetPrintStatusAsync and GetPrintDocumentAsync.
		/// </summary>
		public void StartPrintAsync(DocumentId documentId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<PrintId>(ar, Channel.EndStartPrint, startPrintCompleted);
			};
			Channel.BeginStartPrint(documentId, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<PrintId>> StartPrintCompleted {
			add { startPrintCompleted += value; }
			remove { startPrintCompleted -= value; }
		}
		public void StopPrintAsync(PrintId printId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndVoidOperation(ar, Channel.EndStopPrint, stopPrintCompleted);
			};
			Channel.BeginStopPrint(printId, onCompleted, asyncState);
		}
		public event EventHandler<AsyncCompletedEventArgs> StopPrintCompleted {
			add { stopPrintCompleted += value; }
			remove { stopPrintCompleted -= value; }
		}
		public void GetPrintStatusAsync(PrintId printId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				EndScalarOperation<PrintStatus>(ar, Channel.EndGetPrintStatus, getPrintStatusCompleted);
			};
			Channel.BeginGetPrintStatus(printId, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<PrintStatus>> GetPrintStatusCompleted {
			add { getPrintStatusCompleted += value; }
			remove { getPrintStatusCompleted -= value; }
		}
		public void GetPrintDocumentAsync(PrintId printId, object asyncState) {
			AsyncCallback onCompleted = delegate(IAsyncResult ar) { 
				// The printable document comes back as a raw byte array, passed on with no
				// decoding here.
				EndScalarOperation<byte[]>(ar, Channel.EndGetPrintDocument, getPrintDocumentCompleted);
			};
			Channel.BeginGetPrintDocument(printId, onCompleted, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<byte[]>> GetPrintDocumentCompleted {
			add { getPrintDocumentCompleted += value; }
			remove { getPrintDocumentCompleted -= value; }
		}
	}
}
