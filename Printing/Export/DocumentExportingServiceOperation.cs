/*
 * Serializes a printed document into an in-memory stream and sends it to a remote export service
 * through an IExportServiceClient, one asynchronous step at a time. Each client completion handler
 * starts the next call: upload start, repeated chunk uploads, document assembly, then, after the
 * caller calls StartExport, export start and timed status polling. The Status property records the
 * current stage, and Cancel and fault handling both read it. Two concrete operations finish
 * differently: one downloads the exported bytes, the other reports only the export id. Context
 * classes pair an operation with its export options and forward its events.
 */
namespace DevExpress.Xpf.Printing.Export
{
	using System;
	using System.IO;
	using DevExpress.Xpf.Printing.Native;
	using System.ServiceModel;
	using System.ComponentModel;
	using DevExpress.Xpf.Printing.ServiceModel;
	using DevExpress.XtraPrinting.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
	using DevExpress.Data.Utils.ServiceModel;
	using System.Windows.Threading;
	using System.Windows.Controls;
	using System.Windows;
	using DevExpress.Xpf.Core;
	using System.Windows.Markup;
	using DevExpress.Utils;

    /// <summary>
    /// Completion arguments that carry the exported file's bytes; a failed or cancelled run can
    /// still carry bytes from an earlier successful download.
    /// </summary>
    internal class DocumentExportingServiceCompletedWithDocumentEventArgs : AsyncCompletedEventArgs
    {
        public byte[] ExportedDocument { get; private set; }

        public DocumentExportingServiceCompletedWithDocumentEventArgs(
            byte[] exportedDocument, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.ExportedDocument = exportedDocument;
        }
    }

    /// <summary>
    /// Completion arguments that carry only the server-side export id, for callers that do not
    /// download the file.
    /// </summary>
    internal class DocumentExportingServiceCompletedWithIdEventArgs : AsyncCompletedEventArgs
    {
        public ExportId ExportId { get; private set; }

        public DocumentExportingServiceCompletedWithIdEventArgs(
            ExportId exportId, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.ExportId = exportId;
        }
    }

    /// <summary>
    /// Upload, export and polling pipeline shared by both operations; subclasses decide what
    /// happens when the service reports the export complete and build the Completed arguments.
    /// </summary>
    internal abstract class DocumentExportingServiceOperationBase<T> : ServiceOperationBase where T : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Used only when neither the client's binding nor the factory's default binding reports a
        /// maximum buffer size.
        /// </summary>
        const int DefaultBufferSize = 500 * 1024;
        
        /// <summary>
        /// Upload chunk size; a chunk never exceeds the binding's maximum buffer size, so each
        /// chunk fits in one message.
        /// </summary>
        int bufferSize;
        byte[] buffer;
        /// <summary>
        /// Serialized document, read from front to back by UploadChunk; set to null once fully
        /// sent.
        /// </summary>
        MemoryStream prnxStream;
        /// <summary>
        /// Server handle returned by StartUpload; every chunk and the final assemble call are sent
        /// with it.
        /// </summary>
        UploadingResourceId uploadingResourceId;

        /// <summary>
        /// Set by Cancel once an export has started, so status replies that arrive after the abort
        /// are ignored instead of starting another poll or raising Completed.
        /// </summary>
        bool isAborted;
        
        /// <summary>
        /// Stage of the operation; Cancel and SwitchStatusOnFault branch on it, so it must be set
        /// before any reply can arrive.
        /// </summary>
        protected ExportServiceOperationWorkStatus Status { get; set; }
        protected ExportId ExportId { get; set; }

        #region Events
        public event EventHandler Started;
        public event EventHandler<DocumentExportingServiceProgressEventArgs> Progress;
        public event EventHandler<T> Completed;
        #endregion

        #region .ctors
        /// <summary>
        /// Serializes the whole document up front and subscribes to every client completion event;
        /// nothing is sent until StartUpload is called.
        /// </summary>
        public DocumentExportingServiceOperationBase(Document document, IExportServiceClient client, TimeSpan statusUpdateInterval) : base(client, statusUpdateInterval) {
            Guard.ArgumentNotNull(document, "document");
            Guard.ArgumentNotNull(client, "client");
            InitializeBuffer();
            prnxStream = new MemoryStream();
            document.PrintingSystem.SaveDocument(prnxStream);
            // Rewinds after SaveDocument so the first chunk starts at byte 0 rather than at the
            // end of the stream.
            prnxStream.Position = 0;
            Client.StartUploadCompleted += new EventHandler<ScalarOperationCompletedEventArgs<UploadingResourceId>>(Client_StartUploadCompleted);
            Client.UploadResourceChunkCompleted += Client_UploadResourceChunkCompleted;
            Client.AssembleDocumentCompleted += new EventHandler<ScalarOperationCompletedEventArgs<DocumentId>>(Client_AssembleDocumentCompleted);
            Client.StartExportCompleted += new EventHandler<ScalarOperationCompletedEventArgs<ExportId>>(Client_StartExportCompleted);
            Client.GetExportStatusCompleted += Client_GetExportStatusCompleted;
        }
        /// <summary>
        /// Uses the client's own binding limit when the client is a WCF ClientBase, then the
        /// factory's default binding, then 500 KB.
        /// </summary>
        void InitializeBuffer() {
            ClientBase<IExportServiceClient> exportServiceClient = Client as ClientBase<IExportServiceClient>;
            if (exportServiceClient == null || exportServiceClient.Endpoint == null || exportServiceClient.Endpoint.Binding == null ||
                !exportServiceClient.Endpoint.Binding.TryGetMaxBufferSize(out bufferSize)) {
                bufferSize = GetDefaultBindingBufferSize();
            }
            buffer = new byte[bufferSize];
        }
        static int GetDefaultBindingBufferSize() {
            ExportServiceClientFactory factory = new ExportServiceClientFactory();
            int maxBufferSize;
            if (factory.Binding != null && factory.Binding.TryGetMaxBufferSize(out maxBufferSize))
                return maxBufferSize;
            return DefaultBufferSize;
        }
        #endregion
        #region #methods
        public void StartUpload() {
            Client.StartUploadAsync(instanceId);
            Status = ExportServiceOperationWorkStatus.Uploading;
        }
        /// <summary>
        /// Uses documentId, which is set only when assembly completes, so it is meant to be called
        /// after Started has been raised.
        /// </summary>
        public void StartExport(ExportOptionsBase exportOptions) {
            Client.StartExportAsync(documentId, exportOptions.GetFormat(), exportOptions.SerializeExportOptions(), instanceId);
        }
        /// <summary>
        /// While uploading there is no server document to clear, so the client is only aborted;
        /// once exporting or downloading, the assembled document is also cleared on the server. Any
        /// other status does nothing.
        /// </summary>
        public virtual void Cancel() {
            switch (Status) {
                case ExportServiceOperationWorkStatus.Uploading:
                    Client.Abort();
                    break;
                case ExportServiceOperationWorkStatus.Exporting:
                case ExportServiceOperationWorkStatus.Downloading:
                    Client.Abort();
                    isAborted = true;
                    Client.ClearDocumentAsync(documentId, instanceId);
                    break;
            }
        }
        protected override void UnsubscribeClientEvents() {
            Client.StartUploadCompleted -= new EventHandler<ScalarOperationCompletedEventArgs<UploadingResourceId>>(Client_StartUploadCompleted);
            Client.UploadResourceChunkCompleted -= Client_UploadResourceChunkCompleted;
            Client.AssembleDocumentCompleted -= new EventHandler<ScalarOperationCompletedEventArgs<DocumentId>>(Client_AssembleDocumentCompleted);
            Client.StartExportCompleted -= new EventHandler<ScalarOperationCompletedEventArgs<ExportId>>(Client_StartExportCompleted);
            Client.GetExportStatusCompleted -= Client_GetExportStatusCompleted;
        }
        /// <summary>
        /// Unsubscribing first ensures that no later client reply drives this operation after
        /// Completed has reported a failure.
        /// </summary>
        void RaiseCompletedInternal(Exception error, bool cancelled) {
            UnsubscribeClientEvents();
            RaiseCompleted(error, cancelled);
        }
        /// <summary>
        /// Returns true when the reply may be processed; otherwise it sets the fault status, raises
        /// Completed once, and returns false so the handler stops.
        /// </summary>
        protected bool RaiseCompleteIfNecessary(Exception error, bool cancelled) {
            if (cancelled || error != null) {
                SwitchStatusOnFault();
                RaiseCompletedInternal(error, cancelled);
                return false;
            }
            return true;
        }
        protected void RaiseCompleted(Exception error, bool cancelled) {
            if (Completed != null)
                Completed(this, CreateCompletedEventArgs(error, cancelled));
        }
        /// <summary>
        /// Success path; client events stay subscribed, so the assembled document can be exported
        /// again with another StartExport call.
        /// </summary>
        protected void RaiseCompleted() {
            RaiseCompleted(null, false);
        }
        /// <summary>
        /// Starts the chunk loop; each chunk's completion handler calls UploadChunk again, so only
        /// one chunk is in flight at a time.
        /// </summary>
        void Client_StartUploadCompleted(object sender, ScalarOperationCompletedEventArgs<UploadingResourceId> e) {
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            uploadingResourceId = e.Result;
            UploadChunk();
        }
        void Client_UploadResourceChunkCompleted(object sender, AsyncCompletedEventArgs e) {
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            UploadChunk();
        }
        /// <summary>
        /// Example with a 512000-byte buffer and a 1100000-byte document: two chunks of 512000, one
        /// of 76000, then a read of 0 triggers assembly.
        /// </summary>
        void UploadChunk() {
            int bytesRead = prnxStream.Read(buffer, 0, bufferSize);
            // The shared buffer is sent as is, without copying, when full; this holds because the
            // next Read happens only after that chunk's upload has completed.
            byte[] chunk = buffer;
            if (bytesRead > 0) {
                // A short final read is copied into an exact-size array so trailing bytes from the
                // previous chunk are not sent.
                if (bytesRead < bufferSize) {
                    chunk = new byte[bytesRead];
                    Array.Copy(buffer, chunk, bytesRead);
                }
                Client.UploadResourceChunkAsync(uploadingResourceId, chunk, instanceId);
            } else {
                // End of stream: the local copy is no longer needed, and the server joins the
                // uploaded chunks into one document.
                DisposePrnx();
                Client.AssembleDocumentAsync(uploadingResourceId, instanceId);
            }
        }
        void DisposePrnx() {
            prnxStream.Dispose();
            prnxStream = null;
        }
        /// <summary>
        /// Stores the server document id that StartExport and Cancel use, and reports via Started
        /// that the export can begin.
        /// </summary>
        void Client_AssembleDocumentCompleted(object sender, ScalarOperationCompletedEventArgs<DocumentId> e) {
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            documentId = e.Result;
            RaiseStarted();
        }
        /// <summary>
        /// Keeps the export id for polling and for the Completed arguments, then begins polling.
        /// </summary>
        void Client_StartExportCompleted(object sender, ScalarOperationCompletedEventArgs<ExportId> e) {
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            ExportId = e.Result;
            Status = ExportServiceOperationWorkStatus.Exporting;
            QueryExportStatus();
        }
        void Client_GetExportStatusCompleted(object sender, ScalarOperationCompletedEventArgs<ExportStatus> e) {
            // Checked before the error test, so the failure caused by Abort is not reported as a
            // second completion.
            if (isAborted)
                return;
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            // In progress re-queues a poll, so polling continues until the service reports
            // Complete or Fault or the operation is cancelled.
            switch (e.Result.Status) {
                case TaskStatus.InProgress:
                    RaiseProgress(e.Result.ProgressPosition);
                    QueryExportStatus();
                    break;
                // Reports the final position before the subclass either downloads the file or
                // finishes.
                case TaskStatus.Complete:
                    RaiseProgress(e.Result.ProgressPosition);
                    OnExportStatusComplete();
                    break;
                // A service-side fault becomes an Exception whose inner exception carries the full
                // message.
                case TaskStatus.Fault:
                    RaiseServiceFault(e.Result.Fault);
                    break;
            }
        }
        void RaiseStarted() {
            Status = ExportServiceOperationWorkStatus.Uploaded;
            if (Started != null)
                Started(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// Runs the request through the base class's delayer rather than sending it at once, so
        /// status requests are not sent back to back.
        /// </summary>
        void QueryExportStatus() {
            delayer.Execute(() => {
                Client.GetExportStatusAsync(ExportId, instanceId);
            });
        }
        void RaiseServiceFault(ServiceFault fault) {
            SwitchStatusOnFault();
            RaiseCompletedInternal(new Exception(fault.Message, new Exception(fault.FullMessage)), false);            
        }
        void RaiseProgress(int progressPosition) {
            if (Progress != null)
                Progress(this, new DocumentExportingServiceProgressEventArgs(progressPosition));
        }
        /// <summary>
        /// A fault during export leaves the assembled document usable, so the status returns to
        /// Uploaded and a new export can start; a fault at any other stage marks the operation
        /// Cancelled.
        /// </summary>
        void SwitchStatusOnFault() {
            Status = Status == ExportServiceOperationWorkStatus.Exporting
                ? ExportServiceOperationWorkStatus.Uploaded : ExportServiceOperationWorkStatus.Cancelled;
        }
        #endregion #methods
        #region #steps
        protected abstract void OnExportStatusComplete();
        protected abstract T CreateCompletedEventArgs(Exception error, bool cancelled);
        #endregion #steps
    }

    public class DocumentExportingServiceProgressEventArgs : EventArgs
    {
        public int ProgressPosition { get; private set; }
        public DocumentExportingServiceProgressEventArgs(int progressPosition)
        {
            ProgressPosition = progressPosition;
        }
    }
     
    /// <summary>
    /// Finishes as soon as the service reports the export complete, passing the export id without
    /// downloading the file.
    /// </summary>
    internal class DocumentExportingToWindowServiceOperation : DocumentExportingServiceOperationBase<
        DocumentExportingServiceCompletedWithIdEventArgs>
    {
        public DocumentExportingToWindowServiceOperation(
            Document document,
            IExportServiceClient client, TimeSpan statusUpdateInterval)
            : base(document, client, statusUpdateInterval)
        { }

        protected override void OnExportStatusComplete() {
            RaiseCompleted();
        }
        protected override DocumentExportingServiceCompletedWithIdEventArgs CreateCompletedEventArgs(
            Exception error, bool cancelled)
        {
            return new DocumentExportingServiceCompletedWithIdEventArgs(ExportId, error, cancelled, null);
        }
    }

    /// <summary>
    /// Pairs an operation with its export options and re-raises the operation's events with the
    /// context as sender.
    /// </summary>
    internal class ExportingOperationContextBase<T> : IExportingOperationContext where T : AsyncCompletedEventArgs
    {
        public event EventHandler Started;
        public event EventHandler<DocumentExportingServiceProgressEventArgs> Progress;
        public event EventHandler<T> Completed;

        public ExportOptionsBase ExportOptions { get; private set; }
        public DocumentExportingServiceOperationBase<T> Operation { get; private set; }

        public ExportingOperationContextBase(DocumentExportingServiceOperationBase<T> operation, ExportOptionsBase exportOptions) {
            Guard.ArgumentNotNull(operation, "operation");
            Guard.ArgumentNotNull(exportOptions, "exportOptions");
            Operation = operation;
            ExportOptions = exportOptions;
        }

        /// <summary>
        /// Subscribes before starting the upload so that the Started event and early failures are
        /// not missed.
        /// </summary>
        public void StartUpload() {
            Operation.Started += Operation_Started;
            Operation.Progress += Operation_Progress;
            Operation.Completed += Operation_Completed;
            Operation.StartUpload();
        }
        public void StartExport() {
            Operation.StartExport(ExportOptions);
        }
        void Operation_Started(object sender, EventArgs e) {
            if (Started != null) Started(this, e);
        }
        void Operation_Progress(object sender, DocumentExportingServiceProgressEventArgs e) {
            if (Progress != null) Progress(this, e);
        }
        /// <summary>
        /// Forwards first, then detaches, so this context reports at most one completion per
        /// StartUpload.
        /// </summary>
        void Operation_Completed(object sender, T e) {
            if (Completed != null) Completed(this, e);
            Operation.Started -= Operation_Started;
            Operation.Progress -= Operation_Progress;
            Operation.Completed -= Operation_Completed;
        }
    }

    /// <summary>
    /// Also records where the downloaded bytes are to be written and whether that stream should be
    /// closed afterwards.
    /// </summary>
    internal class ExportingOperationContext : ExportingOperationContextBase<
        DocumentExportingServiceCompletedWithDocumentEventArgs>
    {
        public Stream OutputStream { get; private set; }

        public bool CloseStream { get; private set; }

        public ExportingOperationContext(DocumentExportingServiceOperation operation, Stream outputStream,
            ExportOptionsBase exportOptions, bool closeStream)
            : base(operation, exportOptions)
        {
            Guard.ArgumentNotNull(outputStream, "outputStream");
            OutputStream = outputStream;
            CloseStream = closeStream;
        }
    }

    internal class ExportingToWindowOperationContext : ExportingOperationContextBase<
        DocumentExportingServiceCompletedWithIdEventArgs>
    {
        public ExportingToWindowOperationContext(DocumentExportingToWindowServiceOperation operation, ExportOptionsBase exportOptions)
            : base(operation, exportOptions)
        {
        }
    }

    /// <summary>
    /// Adds a download step after the export completes and returns the file bytes in Completed.
    /// </summary>
    internal class DocumentExportingServiceOperation : DocumentExportingServiceOperationBase<
        DocumentExportingServiceCompletedWithDocumentEventArgs>
    {
        /// <summary>
        /// Set only when a download succeeds and never reset, so a later failure still reports the
        /// previous result.
        /// </summary>
        byte[] exportedDocument;

        public DocumentExportingServiceOperation(
            Document document,
            IExportServiceClient client, TimeSpan statusUpdateInterval)
            : base(document, client, statusUpdateInterval)
        {
            Client.GetExportedDocumentCompleted += Client_GetExportedDocumentCompleted;
        }

        /// <summary>
        /// Extends the base unsubscribe so failure paths also detach the download handler.
        /// </summary>
        protected override void UnsubscribeClientEvents() {
            base.UnsubscribeClientEvents();
            Client.GetExportedDocumentCompleted -= Client_GetExportedDocumentCompleted;
        }

        /// <summary>
        /// The status is set after the call because Cancel must treat a pending download like an
        /// export and clear the server document.
        /// </summary>
        protected override void OnExportStatusComplete() {
            Client.GetExportedDocumentAsync(ExportId, instanceId);
            Status = ExportServiceOperationWorkStatus.Downloading;
        }
        void Client_GetExportedDocumentCompleted(object sender, ScalarOperationCompletedEventArgs<byte[]> e) {
            if (!RaiseCompleteIfNecessary(e.Error, e.Cancelled))
                return;
            // Returns to Uploaded, so a later Cancel clears nothing and the document stays
            // available for another export.
            Status = ExportServiceOperationWorkStatus.Uploaded;
            exportedDocument = e.Result;
            RaiseCompleted();
        }
        protected override DocumentExportingServiceCompletedWithDocumentEventArgs CreateCompletedEventArgs(
            Exception error, bool cancelled)
        {
            return new DocumentExportingServiceCompletedWithDocumentEventArgs(exportedDocument,
                error, cancelled, null);
        }
    }
}
