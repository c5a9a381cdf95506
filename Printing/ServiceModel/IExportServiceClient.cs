/*
 * Asynchronous client contract for a remote export service: each operation is an Async call taking
 * an asyncState object, paired with a Completed event. The signatures chain the calls: StartUpload
 * yields an UploadingResourceId, which UploadResourceChunk and AssembleDocument take, and
 * AssembleDocument yields a DocumentId. StartExport on that DocumentId yields an ExportId, which
 * is used to poll GetExportStatus and to fetch the result bytes with GetExportedDocument.
 */
using System;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public interface IExportServiceClient {
		void Abort();
		void CloseAsync();

		//service operations
		void StartUploadAsync(object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<UploadingResourceId>> StartUploadCompleted;
		/// <summary>
		/// Resource data is sent as byte array chunks against one upload id, and each chunk's
		/// completion carries no result value.
		/// </summary>
		void UploadResourceChunkAsync(UploadingResourceId id, byte[] data, object asyncState);
		event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UploadResourceChunkCompleted;
		void AssembleDocumentAsync(UploadingResourceId id, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> AssembleDocumentCompleted;
		/// <summary>
		/// ClearDocument takes a DocumentId, and its completion carries no result value.
		/// </summary>
		void ClearDocumentAsync(DocumentId documentId, object asyncState);
		event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearDocumentCompleted;
		/// <summary>
		/// Export options travel pre-serialized as a byte array alongside the ExportFormat.
		/// </summary>
		void StartExportAsync(DocumentId documentId, ExportFormat format, byte[] serializedExportOptions, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<ExportId>> StartExportCompleted;
		void GetExportStatusAsync(ExportId exportId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<ExportStatus>> GetExportStatusCompleted;
		void GetExportedDocumentAsync(ExportId exportId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<byte[]>> GetExportedDocumentCompleted;
	}
}
