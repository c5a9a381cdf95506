/*
 * Extends the export contract with report operations in the same Begin/End pattern, so a document
 * built here can also be exported through the inherited operations. A named report is built into a
 * document whose build status is polled. Its pages and data are then fetched by document id, and
 * printing runs as its own task with a print id, status polling and a final document download.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing.XamlExport;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.Printing.ServiceModel {
	/// <summary>
	/// The report contract: builds a named report into a document, serves its pages and prints it.
	/// </summary>
	[ServiceContract]
	[ServiceKnownType(PrintingServiceKnownTypeContainer.GetKnownTypesMethodName, typeof(PrintingServiceKnownTypeContainer))]
	public interface IAsyncReportService : IAsyncExportService {
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetReportInformation(string reportName, AsyncCallback callback, object asyncState);
		ReportInformation EndGetReportInformation(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStartBuild(string reportName, IEnumerable<ReportParameter> parameters, byte[] serializedPageData, byte[] watermark, AsyncCallback callback, object asyncState);
		DocumentId EndStartBuild(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStopBuild(DocumentId documentId, AsyncCallback callback, object asyncState);
		void EndStopBuild(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetBuildStatus(DocumentId documentId, AsyncCallback callback, object asyncState);
		BuildStatus EndGetBuildStatus(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetPage(DocumentId documentId, int pageIndex, XamlCompatibility compatibility, AsyncCallback callback, object asyncState);
		string EndGetPage(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetDocumentData(DocumentId documentId, AsyncCallback callback, object asyncState);
		DocumentData EndGetDocumentData(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStartPrint(DocumentId documentId, AsyncCallback callback, object asyncState);
		PrintId EndStartPrint(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStopPrint(PrintId printId, AsyncCallback callback, object asyncState);
		void EndStopPrint(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetPrintStatus(PrintId printId, AsyncCallback callback, object asyncState);
		PrintStatus EndGetPrintStatus(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetPrintDocument(PrintId printId, AsyncCallback callback, object asyncState);
		/// <summary>
		/// The print-ready document comes back as a byte array.
		/// </summary>
		byte[] EndGetPrintDocument(IAsyncResult ar);
	}
}
