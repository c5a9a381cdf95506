/*
 * Wraps the asynchronous export channel as a client with a method and a completed event for each
 * operation. Each method calls the channel's Begin method with a callback, and the callback ends
 * the call through the base class's EndScalarOperation or EndVoidOperation, passing the matching
 * End method and the handler field of the matching event. Events use explicit add and remove over
 * private delegate fields so those fields can be handed to the base helpers. The asyncState given
 * to a method travels with the call to its callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

using DevExpress.Printing;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using DevExpress.Data.Utils.ServiceModel;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public class ExportServiceClient : ServiceClientBase, IExportServiceClient {
		/// <summary>
		/// Hides the base Channel with the export contract type; the cast holds because the
		/// constructor hands the base that same object.
		/// </summary>
		protected new IAsyncExportService Channel {
			get { return (IAsyncExportService)base.Channel; }
		}
		/// <summary>
		/// The channel must also implement IChannel, because the cast throws InvalidCastException
		/// otherwise.
		/// </summary>
		public ExportServiceClient(IAsyncExportService channel)
			: base((IChannel)channel) {
		}
		public void StartUploadAsync(object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				// The handler field is read when the callback runs, not when the call starts, so a
				// handler added in between still gets the completion.
				EndScalarOperation<UploadingResourceId>(ar, Channel.EndStartUpload, _StartUploadCompleted);
			};
			Channel.BeginStartUpload(asyncCallback, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<UploadingResourceId>> StartUploadCompleted {
			add { _StartUploadCompleted += value; }
			remove { _StartUploadCompleted -= value; }
		}
		EventHandler<ScalarOperationCompletedEventArgs<UploadingResourceId>> _StartUploadCompleted;
		public void UploadResourceChunkAsync(UploadingResourceId id, byte[] data, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				// A call without a result reports only completion or error through
				// AsyncCompletedEventArgs.
				EndVoidOperation(ar, Channel.EndUploadResourceChunk, _UploadResourceChunkCompleted);
			};
			// The data is sent to the upload that the id from StartUploadAsync names.
			Channel.BeginUploadResourceChunk(id, data, asyncCallback, asyncState);
		}
		public event EventHandler<AsyncCompletedEventArgs> UploadResourceChunkCompleted {
			add { _UploadResourceChunkCompleted += value; }
			remove { _UploadResourceChunkCompleted -= value; }
		}
		EventHandler<AsyncCompletedEventArgs> _UploadResourceChunkCompleted;
		public void AssembleDocumentAsync(UploadingResourceId id, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				// Assembling turns the uploaded chunks into a document whose id the export calls
				// below take.
				EndScalarOperation<DocumentId>(ar, Channel.EndAssembleDocument, _AssembleDocumentCompleted);
			};
			Channel.BeginAssembleDocument(id, asyncCallback, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> AssembleDocumentCompleted {
			add { _AssembleDocumentCompleted += value; }
			remove { _AssembleDocumentCompleted -= value; }
		}
		EventHandler<ScalarOperationCompletedEventArgs<DocumentId>> _AssembleDocumentCompleted;
		public void ClearDocumentAsync(DocumentId documentId, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				EndVoidOperation(ar, Channel.EndClearDocument, _ClearDocumentCompleted);
			};
			Channel.BeginClearDocument(documentId, asyncCallback, asyncState);
		}
		public event EventHandler<AsyncCompletedEventArgs> ClearDocumentCompleted {
			add { _ClearDocumentCompleted += value; }
			remove { _ClearDocumentCompleted -= value; }
		}
		EventHandler<AsyncCompletedEventArgs> _ClearDocumentCompleted;
		public void StartExportAsync(DocumentId documentId, ExportFormat format, byte[] serializedExportOptions, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				EndScalarOperation<ExportId>(ar, Channel.EndStartExport, _StartExportCompleted);
			};
			// The export options arrive already serialized into bytes and are passed on unchanged.
			Channel.BeginStartExport(documentId, format, serializedExportOptions, asyncCallback, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<ExportId>> StartExportCompleted {
			add { _StartExportCompleted += value; }
			remove { _StartExportCompleted -= value; }
		}
		EventHandler<ScalarOperationCompletedEventArgs<ExportId>> _StartExportCompleted;
		public void GetExportStatusAsync(ExportId exportId, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				EndScalarOperation<ExportStatus>(ar, Channel.EndGetExportStatus, _GetExportStatusCompleted);
			};
			Channel.BeginGetExportStatus(exportId, asyncCallback, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<ExportStatus>> GetExportStatusCompleted {
			add { _GetExportStatusCompleted += value; }
			remove { _GetExportStatusCompleted -= value; }
		}
		EventHandler<ScalarOperationCompletedEventArgs<ExportStatus>> _GetExportStatusCompleted;
		public void GetExportedDocumentAsync(ExportId exportId, object asyncState) {
			AsyncCallback asyncCallback = delegate(IAsyncResult ar) {
				// The exported file comes back as a single byte array.
				EndScalarOperation<byte[]>(ar, Channel.EndGetExportedDocument, _GetExportedDocumentCompleted);
			};
			Channel.BeginGetExportedDocument(exportId, asyncCallback, asyncState);
		}
		public event EventHandler<ScalarOperationCompletedEventArgs<byte[]>> GetExportedDocumentCompleted {
			add { _GetExportedDocumentCompleted += value; }
			remove { _GetExportedDocumentCompleted -= value; }
		}
		EventHandler<ScalarOperationCompletedEventArgs<byte[]>> _GetExportedDocumentCompleted;
		/// <summary>
		/// The interface members run the base class's Abort and CloseAsync.
		/// </summary>
		void IExportServiceClient.Abort() {
			base.Abort();
		}
		void IExportServiceClient.CloseAsync() {
			base.CloseAsync();
		}
	}
}
