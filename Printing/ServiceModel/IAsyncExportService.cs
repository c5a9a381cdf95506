/*
 * Declares the WCF export contract in the Begin/End asynchronous pattern: each Begin method marked
 * AsyncPattern is paired with the End method that follows it, and that End method returns the
 * result. Extra serializable types are supplied by the named method of
 * PrintingServiceKnownTypeContainer. The calls form a chain in which an upload id leads to a
 * document id, the document id to an export id, and the export id to the status and the exported
 * bytes.
 */
using System;
using System.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing.ServiceModel {
	/// <summary>
	/// The export contract: a document is uploaded in chunks, assembled, exported, polled and
	/// downloaded.
	/// </summary>
	[ServiceContract]
	[ServiceKnownType(PrintingServiceKnownTypeContainer.GetKnownTypesMethodName, typeof(PrintingServiceKnownTypeContainer))]
	public interface IAsyncExportService {
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStartUpload(AsyncCallback callback, object asyncState);
		/// <summary>
		/// End methods carry no OperationContract, since WCF pairs them with their Begin method by
		/// name.
		/// </summary>
		UploadingResourceId EndStartUpload(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginUploadResourceChunk(UploadingResourceId id, byte[] data, AsyncCallback callback, object asyncState);
		void EndUploadResourceChunk(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginAssembleDocument(UploadingResourceId id, AsyncCallback callback, object asyncState);
		DocumentId EndAssembleDocument(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginClearDocument(DocumentId documentId, AsyncCallback callback, object asyncState);
		void EndClearDocument(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStartExport(DocumentId documentId, ExportFormat format, byte[] serializedExportOptions, AsyncCallback callback, object asyncState);
		ExportId EndStartExport(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetExportStatus(ExportId exportId, AsyncCallback callback, object asyncState);
		/// <summary>
		/// The status carries the progress and, when the task failed, the fault.
		/// </summary>
		ExportStatus EndGetExportStatus(IAsyncResult ar);
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetExportedDocument(ExportId exportId, AsyncCallback callback, object asyncState);
		byte[] EndGetExportedDocument(IAsyncResult ar);
	}
}
