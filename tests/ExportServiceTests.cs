/*
 * Tests the export service client first through its raw calls and then through the operation
 * contexts that drive them. The full sequence is: upload the saved document in chunks, assemble
 * it, start an export, poll its status every Interval, download the result and clear the document.
 * ExportRun wires a context's Started, Progress and Completed events to wait handles and a
 * progress list before it starts the upload. Cancellation is tested during upload, during export
 * and before download. Two progress strategy classes are also checked on their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Xpf.Printing.Export;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using Xunit;

namespace Tests {
	public class ExportServiceTests : IClassFixture<ServiceFixture> {
		/// <summary>
		/// Poll interval handed to every operation; it is kept short so the status loop finishes
		/// quickly.
		/// </summary>
		static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(10);
		readonly ServiceFixture service;
		public ExportServiceTests(ServiceFixture service) {
			this.service = service;
		}
		/// <summary>
		/// Builds one XAML page holding a single TextBlock; a long tag inflates the saved document
		/// without changing its text.
		/// </summary>
		static string Page(string text, string tag = "") {
			return string.Format("<Canvas xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Tag=\"{0}\"><TextBlock Text=\"{1}\" /></Canvas>", tag, text);
		}
		/// <summary>
		/// Each string becomes one page of a new printing system, and that system's document is
		/// returned.
		/// </summary>
		static Document NewDocument(params string[] pages) {
			PrintingSystemBase printingSystem = new PrintingSystemBase();
			printingSystem.Pages.AddRange(pages);
			return printingSystem.Document;
		}
		IExportServiceClient NewClient() {
			return new ExportServiceClientFactory().Create(service.Address);
		}
		/// <summary>
		/// Runs an export to its end; without startExport the test starts the export once the upload is done.
		/// </summary>
		class ExportRun {
			/// <summary>
			/// Signals when the upload has finished and the context raises Started.
			/// </summary>
			public readonly ManualResetEvent Started = new ManualResetEvent(false);
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			/// <summary>
			/// ProgressPosition values in the order they were reported.
			/// </summary>
			public readonly List<int> Progress = new List<int>();
			public AsyncCompletedEventArgs Completed;
			/// <summary>
			/// Handlers are attached before StartUpload so no event can be missed. When startExport
			/// is false, the caller must call StartExport itself after Started.
			/// </summary>
			public ExportRun(ExportingOperationContextBase<DocumentExportingServiceCompletedWithDocumentEventArgs> context, bool startExport = true) {
				context.Started += (s, e) => {
					Started.Set();
					if(startExport)
						context.StartExport();
				};
				context.Progress += (s, e) => Progress.Add(e.ProgressPosition);
				context.Completed += (s, e) => {
					Completed = e;
					Done.Set();
				};
				context.StartUpload();
			}
			/// <summary>
			/// The cast only holds for contexts that complete with the document bytes, which every
			/// caller here uses.
			/// </summary>
			public DocumentExportingServiceCompletedWithDocumentEventArgs Result {
				get { return (DocumentExportingServiceCompletedWithDocumentEventArgs)Completed; }
			}
		}

		[Fact]
		public void ExportClientCallsReachTheServiceAndCompleteWithResultAndState() {
			IExportServiceClient client = NewClient();
			MemoryStream saved = new MemoryStream();
			NewDocument(Page("Hello"), Page("World")).PrintingSystem.SaveDocument(saved);
			// The raw sequence is: get an upload id, send the whole saved file as one chunk, then
			// assemble it into a DocumentId.
			UploadingResourceId upload = ServiceFixture.Call<ScalarOperationCompletedEventArgs<UploadingResourceId>>(h => client.StartUploadCompleted += h, s => client.StartUploadAsync(s)).Result;
			AsyncCompletedEventArgs chunk = ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.UploadResourceChunkCompleted += h, s => client.UploadResourceChunkAsync(upload, saved.ToArray(), s));
			Assert.Null(chunk.Error);
			DocumentId document = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DocumentId>>(h => client.AssembleDocumentCompleted += h, s => client.AssembleDocumentAsync(upload, s)).Result;
			HtmlExportOptions options = new HtmlExportOptions { Title = "Report" };
			// The export options travel as a format plus their serialized form.
			ExportId export = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ExportId>>(h => client.StartExportCompleted += h, s => client.StartExportAsync(document, options.GetFormat(), options.SerializeExportOptions(), s)).Result;
			ExportStatus status;
			// Polls with no delay until the status leaves InProgress, then expects Complete rather
			// than a fault.
			do
				status = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ExportStatus>>(h => client.GetExportStatusCompleted += h, s => client.GetExportStatusAsync(export, s)).Result;
			while(status.Status == TaskStatus.InProgress);
			Assert.Equal(TaskStatus.Complete, status.Status);
			Assert.NotEmpty(ServiceFixture.Call<ScalarOperationCompletedEventArgs<byte[]>>(h => client.GetExportedDocumentCompleted += h, s => client.GetExportedDocumentAsync(export, s)).Result);
			// Clearing after the download frees the document on the service.
			Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.ClearDocumentCompleted += h, s => client.ClearDocumentAsync(document, s)).Error);
		}

		[Fact]
		public void ExportOperationUploadsAssemblesExportsPollsAndDownloadsTheDocument() {
			ExportRun run = new ExportRun(new ExportingOperationContext(
				new DocumentExportingServiceOperation(NewDocument(Page("Hello")), NewClient(), Interval),
				new MemoryStream(), new PdfExportOptions { Author = "Me" }, false));
			Assert.True(run.Done.WaitOne(ServiceFixture.Timeout));
			Assert.Null(run.Completed.Error);
			// Progress is reported at four steps, a quarter each.
			Assert.Equal(new[] { 25, 50, 75, 100 }, run.Progress);
			// The exported bytes decode to UTF-8 lines: format, author option, page text, then an
			// empty entry because the text ends with a newline.
			Assert.Equal(new[] { "Pdf", "Author: Me", "Hello", "" }, Encoding.UTF8.GetString(run.Result.ExportedDocument).Split(new[] { Environment.NewLine }, StringSplitOptions.None));
		}

		[Fact]
		public void ExportToWindowCompletesWithTheExportId() {
			IExportServiceClient client = NewClient();
			ExportingToWindowOperationContext context = new ExportingToWindowOperationContext(
				new DocumentExportingToWindowServiceOperation(NewDocument(Page("Hello")), client, Interval), new HtmlExportOptions());
			DocumentExportingServiceCompletedWithIdEventArgs completed = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// Starts the export as soon as the upload finishes. This context completes with an
			// ExportId instead of the bytes, so the test downloads them itself.
			context.Started += (s, e) => context.StartExport();
			context.Completed += (s, e) => {
				completed = e;
				done.Set();
			};
			context.StartUpload();
			Assert.True(done.WaitOne(ServiceFixture.Timeout));
			Assert.Null(completed.Error);
			byte[] exported = ServiceFixture.Call<ScalarOperationCompletedEventArgs<byte[]>>(h => client.GetExportedDocumentCompleted += h, s => client.GetExportedDocumentAsync(completed.ExportId, s)).Result;
			Assert.Contains("<div>Hello</div>", Encoding.UTF8.GetString(exported));
		}

		[Fact]
		public void ExportUploadsTheDocumentInChunksOfTheBindingsMaxBufferSize() {
			// The operation splits the upload at the binding's MaxBufferSize.
			int chunkSize = ((BasicHttpBinding)new ExportServiceClientFactory().Binding).MaxBufferSize;
			// A tag twice the chunk size makes the saved file longer than one chunk, forcing
			// several uploads.
			Document document = NewDocument(Page("First"), Page("Last", new string('x', chunkSize * 2)));
			MemoryStream saved = new MemoryStream();
			document.PrintingSystem.SaveDocument(saved);
			IExportServiceClient client = NewClient();
			int chunks = 0;
			client.UploadResourceChunkCompleted += (s, e) => Interlocked.Increment(ref chunks);
			ExportRun run = new ExportRun(new ExportingOperationContext(new DocumentExportingServiceOperation(document, client, Interval), new MemoryStream(), new HtmlExportOptions(), false));
			Assert.True(run.Done.WaitOne(ServiceFixture.Timeout));
			Assert.Null(run.Completed.Error);
			// Ceiling division: with a chunk size of 65536 and a length of 140000, (140000 +
			// 65535) / 65536 = 3 chunks.
			Assert.Equal((saved.Length + chunkSize - 1) / chunkSize, chunks);
			Assert.Contains("<div>First</div><div>Last</div>", Encoding.UTF8.GetString(run.Result.ExportedDocument));
		}

		[Fact]
		public void FaultStatusCompletesTheExportWithTheFaultsMessage() {
			IExportServiceClient client = NewClient();
			DocumentId document = null;
			ServiceFault fault = null;
			// Captures the assembled DocumentId and whatever fault the status poll reports.
			client.AssembleDocumentCompleted += (s, e) => document = e.Result;
			client.GetExportStatusCompleted += (s, e) => fault = e.Result.Fault;
			ExportingOperationContext context = new ExportingOperationContext(new DocumentExportingServiceOperation(NewDocument(Page("Hello")), client, Interval), new MemoryStream(), new HtmlExportOptions(), false);
			// Without auto-start the test can clear the document between the upload and the
			// export.
			ExportRun run = new ExportRun(context, false);
			Assert.True(run.Started.WaitOne(ServiceFixture.Timeout));
			// Clearing the document first makes the later status poll report a fault.
			ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.ClearDocumentCompleted += h, s => client.ClearDocumentAsync(document, s));
			context.StartExport();
			Assert.True(run.Done.WaitOne(ServiceFixture.Timeout));
			// The completion error takes the fault's Message, and its inner exception takes
			// FullMessage.
			Assert.Equal(fault.Message, run.Completed.Error.Message);
			Assert.Equal(fault.FullMessage, run.Completed.Error.InnerException.Message);
		}

		[Fact]
		public void CancelWhileUploadingCompletesAsCancelled() {
			DocumentExportingServiceOperation operation = new DocumentExportingServiceOperation(NewDocument(Page("Hello")), NewClient(), Interval);
			ExportRun run = new ExportRun(new ExportingOperationContext(operation, new MemoryStream(), new HtmlExportOptions(), false));
			// Cancels before the upload can finish, so Started is never raised.
			operation.Cancel();
			Assert.True(run.Done.WaitOne(ServiceFixture.Timeout));
			Assert.True(run.Completed.Cancelled);
			// WaitOne(0) checks the handle without blocking.
			Assert.False(run.Started.WaitOne(0));
		}

		/// <summary>
		/// Runs an export of a one-page document, whose cancel hookCancel ties to its client or context,
		/// until the operation has cleared the document on the service.
		/// </summary>
		ExportRun RunUntilCleared(Action<IExportServiceClient, ExportingOperationContext> hookCancel) {
			IExportServiceClient client = NewClient();
			AsyncCompletedEventArgs clear = null;
			ManualResetEvent cleared = new ManualResetEvent(false);
			client.ClearDocumentCompleted += (s, e) => {
				clear = e;
				cleared.Set();
			};
			ExportingOperationContext context = new ExportingOperationContext(new DocumentExportingServiceOperation(NewDocument(Page("Hello")), client, Interval), new MemoryStream(), new HtmlExportOptions(), false);
			hookCancel(client, context);
			ExportRun run = new ExportRun(context);
			Assert.True(cleared.WaitOne(ServiceFixture.Timeout));
			Assert.Null(clear.Error);
			return run;
		}

		[Fact]
		public void CancelWhileExportingStopsPollingAndClearsTheDocument() {
			// Cancelling on the first progress report stops polling: only 25 is recorded, and no
			// completion arrives within 300 ms.
			ExportRun run = RunUntilCleared((client, context) => context.Progress += (s, e) => context.Operation.Cancel());
			Assert.False(run.Done.WaitOne(TimeSpan.FromMilliseconds(300)));
			Assert.Equal(new[] { 25 }, run.Progress);
		}

		[Fact]
		public void CancelWhileDownloadingCompletesAsCancelledAndClearsTheDocument() {
			// Cancels once the status reads Complete, before the bytes are fetched, so the run
			// completes cancelled with no document.
			ExportRun run = RunUntilCleared((client, context) => client.GetExportStatusCompleted += (s, e) => {
				if(e.Result.Status == TaskStatus.Complete)
					context.Operation.Cancel();
			});
			Assert.True(run.Done.WaitOne(ServiceFixture.Timeout));
			Assert.True(run.Completed.Cancelled);
			Assert.Null(run.Result.ExportedDocument);
		}

		[Fact]
		public void ModelExportProgressStrategyNotifiesOnEverySet() {
			int progressChanged = 0, visibilityChanged = 0;
			// Maximum 100; the two callbacks count change notifications.
			ModelExportProgressStrategy strategy = new ModelExportProgressStrategy(100, () => progressChanged++, () => visibilityChanged++);
			strategy.ProgressValue = 5;
			// Setting the same value twice still notifies twice.
			strategy.ProgressValue = 5;
			strategy.ProgressVisibility = true;
			Assert.Equal(2, progressChanged);
			Assert.Equal(1, visibilityChanged);
			Assert.Equal(5, strategy.ProgressValue);
			Assert.True(strategy.ProgressVisibility);
			Assert.Equal(100, strategy.ProgressMaximum);
		}

		[Fact]
		public void DelegateModelProgressStrategyReadsThroughItsDelegatesAndRefusesSets() {
			int value = 3;
			// The delegates are read on every get, so the change to 7 after construction shows up.
			DelegateModelProgressStrategy strategy = new DelegateModelProgressStrategy(() => value, () => 10, () => true);
			value = 7;
			Assert.Equal(7, strategy.ProgressValue);
			Assert.Equal(10, strategy.ProgressMaximum);
			Assert.True(strategy.ProgressVisibility);
			Assert.False(strategy.CanSetProgressValue || strategy.CanSetProgressVisibility);
			Assert.Throws<NotSupportedException>(() => strategy.ProgressValue = 1);
			Assert.Throws<NotSupportedException>(() => strategy.ProgressVisibility = false);
		}
	}
}
