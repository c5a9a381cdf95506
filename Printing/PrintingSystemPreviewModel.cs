using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Xpf.Printing.Export;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// The preview model of a local document: shows its pages one at a time, prints them, and
	/// exports the document through the export service at ServiceUri, reporting the progress
	/// through ProgressValue and ProgressVisibility. Errors go to DialogService.ShowError.
	/// </summary>
	public class PrintingSystemPreviewModel : PreviewModelBase, IDocumentPreviewModel {
		const int ProgressMaximumValue = 100;
		static readonly TimeSpan StatusUpdateInterval = TimeSpan.FromMilliseconds(250);
		readonly PrintingSystemBase printingSystem;
		readonly IModelProgressStrategy progressStrategy;
		readonly IExportServiceClientFactory exportServiceClientFactory = new ExportServiceClientFactory();
		int currentPageIndex;
		int loadedPageIndex = -1;
		FrameworkElement loadedPageContent;

		public PrintingSystemPreviewModel(PrintingSystemBase printingSystem) {
			Guard.ArgumentNotNull(printingSystem, "printingSystem");
			this.printingSystem = printingSystem;
			progressStrategy = new ModelExportProgressStrategy(ProgressMaximumValue, () => RaisePropertyChanged(() => ProgressValue), () => RaisePropertyChanged(() => ProgressVisibility));
		}
		/// <summary>
		/// The address of the export service.
		/// </summary>
		public string ServiceUri { get; set; }
		public override bool IsCreating { get; protected set; }
		public override bool UseSimpleScrolling { get; set; }
		public override int PageCount { get { return printingSystem.Pages.Count; } }
		public int CurrentPageIndex {
			get { return currentPageIndex; }
			set {
				if(value == currentPageIndex || value < 0 || value >= PageCount)
					return;
				currentPageIndex = value;
				RaisePropertyChanged(() => CurrentPageIndex);
				RaisePropertyChanged(() => CurrentPageNumber);
				RaisePropertyChanged(() => PageContent);
				RaisePropertyChanged(() => PageViewWidth);
				RaisePropertyChanged(() => PageViewHeight);
			}
		}
		/// <summary>
		/// The number of the page shown, counted from 1; 0 when the document has no pages.
		/// </summary>
		public int CurrentPageNumber { get { return PageCount == 0 ? 0 : currentPageIndex + 1; } }
		public int ProgressValue { get { return progressStrategy.ProgressValue; } }
		public int ProgressMaximum { get { return progressStrategy.ProgressMaximum; } }
		public bool ProgressVisibility { get { return progressStrategy.ProgressVisibility; } }
		/// <summary>
		/// The page shown, read from its XAML once per page change.
		/// </summary>
		protected override FrameworkElement GetPageContent() {
			if(currentPageIndex >= PageCount)
				return null;
			if(loadedPageIndex != currentPageIndex) {
				loadedPageContent = XamlReaderHelper.Load(printingSystem.Pages[currentPageIndex]);
				loadedPageIndex = currentPageIndex;
			}
			return loadedPageContent;
		}
		public void Print() {
			PrintDialog dialog = new PrintDialog();
			if(dialog.ShowDialog() == true)
				dialog.PrintDocument(new XamlDocumentPaginator(printingSystem.Pages.ToArray()), PrintingLocalizer.GetString(PrintingStringId.DefaultPrintJobDescription));
		}
		/// <summary>
		/// Exports the document into a file the user picks; nothing happens when the user cancels.
		/// </summary>
		public void Export(ExportOptionsBase options) {
			string extension = options.GetFormat() == ExportFormat.Pdf ? "pdf" : "html";
			Stream stream = DialogService.ShowSaveFileDialog(PrintingLocalizer.GetString(PrintingStringId.ExportFile), string.Format("{0} files|*.{1}", extension.ToUpperInvariant(), extension), 1, null, "Document." + extension);
			if(stream != null)
				Export(stream, options);
		}
		/// <summary>
		/// Exports the document into the stream, which is closed when the export ends.
		/// </summary>
		public void Export(Stream stream, ExportOptionsBase options) {
			IExportServiceClient client = CreateExportServiceClient();
			ExportingOperationContext context = new ExportingOperationContext(new DocumentExportingServiceOperation(printingSystem.Document, client, StatusUpdateInterval), stream, options, true);
			context.Completed += (s, e) => {
				if(e.Error == null && !e.Cancelled)
					context.OutputStream.Write(e.ExportedDocument, 0, e.ExportedDocument.Length);
				if(context.CloseStream)
					context.OutputStream.Dispose();
				OnExportCompleted(client, e.Error);
			};
			StartExport(context);
		}
		/// <summary>
		/// Exports the document and opens it, as the service serves it by its export id, in a
		/// browser window.
		/// </summary>
		public void ExportToWindow(ExportOptionsBase options) {
			IExportServiceClient client = CreateExportServiceClient();
			ExportingToWindowOperationContext context = new ExportingToWindowOperationContext(new DocumentExportingToWindowServiceOperation(printingSystem.Document, client, StatusUpdateInterval), options);
			context.Completed += (s, e) => {
				if(e.Error == null && !e.Cancelled)
					DialogService.ShowHtmlPage(GetExportedDocumentUri(e.ExportId));
				OnExportCompleted(client, e.Error);
			};
			StartExport(context);
		}
		/// <summary>
		/// ExportedDocuments/{id} beside the service address.
		/// </summary>
		Uri GetExportedDocumentUri(ExportId exportId) {
			return new Uri(new Uri(ServiceUri), "ExportedDocuments/" + Uri.EscapeDataString(exportId.Value));
		}
		IExportServiceClient CreateExportServiceClient() {
			if(string.IsNullOrEmpty(ServiceUri))
				throw new InvalidOperationException("Can't export the document because ServiceUri is not set.");
			return exportServiceClientFactory.Create(new EndpointAddress(ServiceUri));
		}
		/// <summary>
		/// Starts the upload; the export follows once the document is on the service.
		/// </summary>
		void StartExport(IExportingOperationContext context) {
			context.Started += (s, e) => context.StartExport();
			context.Progress += (s, e) => progressStrategy.ProgressValue = e.ProgressPosition;
			progressStrategy.ProgressValue = 0;
			progressStrategy.ProgressVisibility = true;
			context.StartUpload();
		}
		void OnExportCompleted(IExportServiceClient client, Exception error) {
			progressStrategy.ProgressVisibility = false;
			client.CloseAsync();
			if(error != null)
				DialogService.ShowError(error.Message, PrintingLocalizer.GetString(PrintingStringId.Error));
		}
	}
}
