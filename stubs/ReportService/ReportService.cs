// Stand-in report service: a plain replacement of a report server so that the clients can run.
// It keeps uploads per UploadingResourceId and assembles them into documents, builds a document from
// a report file of the reports folder (its one page is that file's XAML), answers status calls in
// steps and "exports" plainly: the exported bytes are the pages' text as HTML or as plain text
// headed by the format's name (there is no real PDF writer behind it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing.XamlExport;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.XtraReports.Service {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
	public partial class ReportService : IAsyncReportService {
		/// <summary>
		/// How many status calls of a task answer InProgress before it is Complete.
		/// </summary>
		public const int StatusSteps = 3;
		readonly object syncRoot = new object();
		readonly string reportsFolder;
		readonly Dictionary<UploadingResourceId, MemoryStream> uploads = new Dictionary<UploadingResourceId, MemoryStream>();
		readonly Dictionary<DocumentId, ServiceDocument> documents = new Dictionary<DocumentId, ServiceDocument>();
		readonly Dictionary<ExportId, ServiceTask> exports = new Dictionary<ExportId, ServiceTask>();
		readonly Dictionary<PrintId, ServiceTask> prints = new Dictionary<PrintId, ServiceTask>();

		public ReportService(string reportsFolder) {
			this.reportsFolder = reportsFolder;
		}

		#region helpers
		/// <summary>
		/// Runs a service-side Begin method: does the work at once (an error is thrown from Begin) and
		/// completes the call.
		/// </summary>
		internal static IAsyncResult Complete<T>(Func<T> work, AsyncCallback callback, object asyncState) {
			CompletedAsyncResult<T> ar = new CompletedAsyncResult<T>(work(), asyncState);
			if(callback != null)
				callback(ar);
			return ar;
		}
		internal static IAsyncResult Complete(Action work, AsyncCallback callback, object asyncState) {
			return Complete<object>(() => { work(); return null; }, callback, asyncState);
		}
		internal static T End<T>(IAsyncResult ar) {
			return ((CompletedAsyncResult<T>)ar).Result;
		}
		static string NewId() {
			return Guid.NewGuid().ToString("N");
		}
		/// <summary>
		/// The path of a report's file: &lt;reportsFolder&gt;/&lt;reportName&gt;.xaml.
		/// </summary>
		internal string GetReportPath(string reportName) {
			string path = Path.Combine(reportsFolder, reportName + ".xaml");
			if(reportName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(path))
				throw new FaultException(string.Format("Report '{0}' is not found.", reportName));
			return path;
		}
		ServiceDocument GetDocument(DocumentId documentId) {
			ServiceDocument document;
			if(!documents.TryGetValue(documentId, out document))
				throw new FaultException(string.Format("Document '{0}' is not found.", documentId));
			return document;
		}
		static T GetTask<TId, T>(Dictionary<TId, T> tasks, TId id) {
			T task;
			if(!tasks.TryGetValue(id, out task))
				throw new FaultException(string.Format("Task '{0}' is not found.", id));
			return task;
		}
		/// <summary>
		/// The next status of a task on a document: InProgress for StatusSteps calls, then Complete;
		/// Fault when the document is unknown. The task's work runs when it completes.
		/// </summary>
		T NextStatus<T>(ServiceTask task) where T : ServiceTaskStatusBase, new() {
			T status = new T();
			ServiceDocument document;
			if(task.DocumentId == null || !documents.TryGetValue(task.DocumentId, out document)) {
				status.Status = TaskStatus.Fault;
				status.Fault = new ServiceFault {
					Message = string.Format("Document '{0}' is not found.", task.DocumentId),
					FullMessage = string.Format("Document '{0}' is not found: it was never assembled or built, or it was cleared.", task.DocumentId)
				};
				return status;
			}
			task.StatusCalls++;
			bool complete = task.StatusCalls > StatusSteps;
			if(complete && task.Work != null) {
				task.Result = task.Work(document);
				task.Work = null;
			}
			status.Status = complete ? TaskStatus.Complete : TaskStatus.InProgress;
			status.ProgressPosition = complete ? 100 : task.StatusCalls * 100 / (StatusSteps + 1);
			return status;
		}
		static byte[] GetTaskResult(ServiceTask task) {
			if(task.Result == null)
				throw new FaultException("The task is not complete.");
			return task.Result;
		}
		static IEnumerable<string> GetPageTexts(string pageXaml) {
			foreach(XElement element in XElement.Parse(pageXaml).DescendantsAndSelf()) {
				XAttribute text = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "Text");
				if(text != null)
					yield return text.Value;
				foreach(XText node in element.Nodes().OfType<XText>())
					if(node.Value.Trim().Length > 0)
						yield return node.Value.Trim();
			}
		}
		static byte[] Export(ServiceDocument document, ExportFormat format, byte[] serializedExportOptions) {
			ExportOptionsBase options = ExportOptionsExtensions.DeserializeExportOptions(format, serializedExportOptions);
			StringBuilder result = new StringBuilder();
			HtmlExportOptions htmlOptions = options as HtmlExportOptions;
			if(htmlOptions != null) {
				result.AppendFormat("<html><head><title>{0}</title></head><body>", WebUtility.HtmlEncode(htmlOptions.Title));
				foreach(string page in document.Pages)
					result.AppendFormat("<div>{0}</div>", string.Join("<br/>", GetPageTexts(page).Select(WebUtility.HtmlEncode)));
				result.Append("</body></html>");
			} else {
				result.AppendLine(format.ToString());
				result.AppendLine("Author: " + ((PdfExportOptions)options).Author);
				foreach(string page in document.Pages)
					result.AppendLine(string.Join(Environment.NewLine, GetPageTexts(page)));
			}
			return Encoding.UTF8.GetBytes(result.ToString());
		}
		#endregion

		#region IAsyncExportService
		public IAsyncResult BeginStartUpload(AsyncCallback callback, object asyncState) {
			return Complete(() => {
				UploadingResourceId id = new UploadingResourceId(NewId());
				lock(syncRoot)
					uploads.Add(id, new MemoryStream());
				return id;
			}, callback, asyncState);
		}
		public UploadingResourceId EndStartUpload(IAsyncResult ar) {
			return End<UploadingResourceId>(ar);
		}
		public IAsyncResult BeginUploadResourceChunk(UploadingResourceId id, byte[] data, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					GetTask(uploads, id).Write(data, 0, data.Length);
			}, callback, asyncState);
		}
		public void EndUploadResourceChunk(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginAssembleDocument(UploadingResourceId id, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					MemoryStream upload = GetTask(uploads, id);
					uploads.Remove(id);
					upload.Position = 0;
					PrintingSystemBase printingSystem = new PrintingSystemBase();
					printingSystem.LoadDocument(upload);
					DocumentId documentId = new DocumentId(NewId());
					documents.Add(documentId, new ServiceDocument {
						Pages = printingSystem.Pages.ToArray(),
						Parameters = new ReportParameter[0],
						Build = new ServiceTask { DocumentId = documentId, StatusCalls = StatusSteps }
					});
					return documentId;
				}
			}, callback, asyncState);
		}
		public DocumentId EndAssembleDocument(IAsyncResult ar) {
			return End<DocumentId>(ar);
		}
		public IAsyncResult BeginClearDocument(DocumentId documentId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					documents.Remove(documentId);
			}, callback, asyncState);
		}
		public void EndClearDocument(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginStartExport(DocumentId documentId, ExportFormat format, byte[] serializedExportOptions, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				ExportId id = new ExportId(NewId());
				lock(syncRoot)
					exports.Add(id, new ServiceTask {
						DocumentId = documentId,
						ContentType = format == ExportFormat.Html ? "text/html" : "text/plain",
						Work = document => Export(document, format, serializedExportOptions)
					});
				return id;
			}, callback, asyncState);
		}
		public ExportId EndStartExport(IAsyncResult ar) {
			return End<ExportId>(ar);
		}
		public IAsyncResult BeginGetExportStatus(ExportId exportId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					return NextStatus<ExportStatus>(GetTask(exports, exportId));
				}
			}, callback, asyncState);
		}
		public ExportStatus EndGetExportStatus(IAsyncResult ar) {
			return End<ExportStatus>(ar);
		}
		public IAsyncResult BeginGetExportedDocument(ExportId exportId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					return GetTaskResult(GetTask(exports, exportId));
			}, callback, asyncState);
		}
		public byte[] EndGetExportedDocument(IAsyncResult ar) {
			return End<byte[]>(ar);
		}
		/// <summary>
		/// An exported document and its content type for the host's address
		/// ExportedDocuments/{exportId}; null when there is none.
		/// </summary>
		internal byte[] GetExportedDocument(string exportId, out string contentType) {
			ServiceTask task;
			lock(syncRoot)
				exports.TryGetValue(new ExportId(exportId), out task);
			contentType = task == null ? null : task.ContentType;
			return task == null ? null : task.Result;
		}
		#endregion

		#region IAsyncReportService
		public IAsyncResult BeginGetReportInformation(string reportName, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				GetReportPath(reportName);
				return new ReportInformation { Name = reportName };
			}, callback, asyncState);
		}
		public ReportInformation EndGetReportInformation(IAsyncResult ar) {
			return End<ReportInformation>(ar);
		}
		public IAsyncResult BeginStartBuild(string reportName, IEnumerable<ReportParameter> parameters, byte[] serializedPageData, byte[] watermark, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				// serializedPageData and watermark are not used, and the parameters are only kept
				// for GetDocumentData; the DevExpress service applies all three to the report it
				// builds.
				ServiceDocument document = new ServiceDocument {
					Pages = new[] { File.ReadAllText(GetReportPath(reportName)) },
					Parameters = parameters == null ? new ReportParameter[0] : parameters.ToArray(),
					Build = new ServiceTask()
				};
				DocumentId id = new DocumentId(NewId());
				document.Build.DocumentId = id;
				lock(syncRoot)
					documents.Add(id, document);
				return id;
			}, callback, asyncState);
		}
		public DocumentId EndStartBuild(IAsyncResult ar) {
			return End<DocumentId>(ar);
		}
		/// <summary>
		/// Stopping a build discards its document.
		/// </summary>
		public IAsyncResult BeginStopBuild(DocumentId documentId, AsyncCallback callback, object asyncState) {
			return BeginClearDocument(documentId, callback, asyncState);
		}
		public void EndStopBuild(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginGetBuildStatus(DocumentId documentId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					ServiceDocument document;
					return NextStatus<BuildStatus>(documents.TryGetValue(documentId, out document) ? document.Build : new ServiceTask { DocumentId = documentId });
				}
			}, callback, asyncState);
		}
		public BuildStatus EndGetBuildStatus(IAsyncResult ar) {
			return End<BuildStatus>(ar);
		}
		public IAsyncResult BeginGetPage(DocumentId documentId, int pageIndex, XamlCompatibility compatibility, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					// The compatibility argument is ignored and the stored XAML is returned as is;
					// the DevExpress service exports the page in the XAML form that the argument
					// asks for.
					string[] pages = GetDocument(documentId).Pages;
					if(pageIndex < 0 || pageIndex >= pages.Length)
						throw new FaultException(string.Format("The document has no page {0}.", pageIndex));
					return pages[pageIndex];
				}
			}, callback, asyncState);
		}
		public string EndGetPage(IAsyncResult ar) {
			return End<string>(ar);
		}
		public IAsyncResult BeginGetDocumentData(DocumentId documentId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					ServiceDocument document = GetDocument(documentId);
					return new DocumentData { PageCount = document.Pages.Length, Parameters = document.Parameters };
				}
			}, callback, asyncState);
		}
		public DocumentData EndGetDocumentData(IAsyncResult ar) {
			return End<DocumentData>(ar);
		}
		/// <summary>
		/// A print's document is the pages as PrintingSystemBase.SaveDocument writes them.
		/// </summary>
		public IAsyncResult BeginStartPrint(DocumentId documentId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				PrintId id = new PrintId(NewId());
				lock(syncRoot) {
					GetDocument(documentId);
					prints.Add(id, new ServiceTask {
						DocumentId = documentId,
						Work = document => {
							PrintingSystemBase printingSystem = new PrintingSystemBase();
							printingSystem.Pages.AddRange(document.Pages);
							using(MemoryStream stream = new MemoryStream()) {
								printingSystem.SaveDocument(stream);
								return stream.ToArray();
							}
						}
					});
				}
				return id;
			}, callback, asyncState);
		}
		public PrintId EndStartPrint(IAsyncResult ar) {
			return End<PrintId>(ar);
		}
		public IAsyncResult BeginStopPrint(PrintId printId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					prints.Remove(printId);
			}, callback, asyncState);
		}
		public void EndStopPrint(IAsyncResult ar) {
			End<object>(ar);
		}
		public IAsyncResult BeginGetPrintStatus(PrintId printId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot) {
					return NextStatus<PrintStatus>(GetTask(prints, printId));
				}
			}, callback, asyncState);
		}
		public PrintStatus EndGetPrintStatus(IAsyncResult ar) {
			return End<PrintStatus>(ar);
		}
		public IAsyncResult BeginGetPrintDocument(PrintId printId, AsyncCallback callback, object asyncState) {
			return Complete(() => {
				lock(syncRoot)
					return GetTaskResult(GetTask(prints, printId));
			}, callback, asyncState);
		}
		public byte[] EndGetPrintDocument(IAsyncResult ar) {
			return End<byte[]>(ar);
		}
		#endregion

		class ServiceDocument {
			public string[] Pages;
			public ReportParameter[] Parameters;
			public ServiceTask Build;
		}
		/// <summary>
		/// A build, export or print: its status calls so far and the work that makes its result.
		/// </summary>
		class ServiceTask {
			public DocumentId DocumentId;
			public int StatusCalls;
			public string ContentType;
			public Func<ServiceDocument, byte[]> Work;
			public byte[] Result;
		}
		sealed class CompletedAsyncResult<T> : IAsyncResult {
			ManualResetEvent waitHandle;
			public CompletedAsyncResult(T result, object asyncState) {
				Result = result;
				AsyncState = asyncState;
			}
			public T Result { get; private set; }
			public object AsyncState { get; private set; }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
			public WaitHandle AsyncWaitHandle {
				get { return LazyInitializer.EnsureInitialized(ref waitHandle, () => new ManualResetEvent(true)); }
			}
		}
	}
}
