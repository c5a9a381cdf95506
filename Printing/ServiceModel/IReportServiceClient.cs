/*
 * Extends the export client with report operations in the same Async call and Completed event
 * style: fetching report information by name, building a document from parameters, page data and a
 * watermark, reading pages and document data, and printing. StartBuild yields a DocumentId, which
 * the build status, page, document data and print calls take, and which also fits the inherited
 * StartExport and ClearDocument calls.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraReports.ServiceModel;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public interface IReportServiceClient : IExportServiceClient {
		// service operations
		void GetReportInformationAsync(string reportName, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<ReportInformation>> GetReportInformationCompleted;
		/// <summary>
		/// Report parameters go as an enumerable of ReportParameter, while page data and the
		/// watermark go as byte arrays.
		/// </summary>
		void StartBuildAsync(string reportName, IEnumerable<ReportParameter> parameters, byte[] serializedPageData, byte[] watermark, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> StartBuildCompleted;
		/// <summary>
		/// StopBuild and GetBuildStatus both target the DocumentId returned by StartBuild; stopping
		/// carries no result value.
		/// </summary>
		void StopBuildAsync(DocumentId documentId, object asyncState);
		event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopBuildCompleted;
		void GetBuildStatusAsync(DocumentId documentId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<BuildStatus>> GetBuildStatusCompleted;
		/// <summary>
		/// Pages are requested one at a time by index, and each page comes back as a string.
		/// </summary>
		void GetPageAsync(DocumentId documentId, int pageIndex, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<String>> GetPageCompleted;
		void GetDocumentDataAsync(DocumentId documentId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<DocumentData>> GetDocumentDataCompleted;
		/// <summary>
		/// StartPrint yields a PrintId that StopPrint, GetPrintStatus and GetPrintDocument take,
		/// and GetPrintDocument returns the print document as bytes.
		/// </summary>
		void StartPrintAsync(DocumentId documentId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<PrintId>> StartPrintCompleted;
		void StopPrintAsync(PrintId printId, object asyncState);
		event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopPrintCompleted;
		void GetPrintStatusAsync(PrintId printId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<PrintStatus>> GetPrintStatusCompleted;
		void GetPrintDocumentAsync(PrintId printId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<byte[]>> GetPrintDocumentCompleted;
	}
}
