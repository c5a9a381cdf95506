/*
 * Points the designer at the configured service and report, and on a button click builds that
 * report on the service and previews it. The calls chain through the client's completed events:
 * start the build, poll its status until it leaves progress, read the page count, fetch every
 * page, then show them. Step routes every result, so any error closes the client, re-enables the
 * button and shows the message.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraPrinting;

namespace Example {
	/// <summary>
	/// The designer on the report of App.config, and a button that lets the service build that
	/// report and previews the document in a DocumentPreviewWindow.
	/// </summary>
	public partial class MainWindow : Window {
		readonly string serviceUri = ConfigurationManager.AppSettings["ServiceUri"];
		readonly string reportName = ConfigurationManager.AppSettings["ReportName"];
		IReportServiceClient client;
		DocumentId documentId;
		string[] pages;
		int pagesReceived;

		public MainWindow() {
			InitializeComponent();
			designer.ServiceUri = serviceUri;
			designer.ReportName = reportName;
		}
		void previewButton_Click(object sender, RoutedEventArgs e) {
			// Disabled until Finish, so a second click cannot start a parallel build.
			previewButton.IsEnabled = false;
			client = new ReportServiceClientFactory().Create(new EndpointAddress(serviceUri));
			client.StartBuildCompleted += (s, args) => Step(args, () => {
				documentId = args.Result;
				client.GetBuildStatusAsync(documentId, null);
			});
			client.GetBuildStatusCompleted += (s, args) => Step(args, () => OnBuildStatus(args.Result));
			client.GetDocumentDataCompleted += (s, args) => Step(args, () => {
				pages = new string[args.Result.PageCount];
				pagesReceived = 0;
				for(int i = 0; i < pages.Length; i++)
					client.GetPageAsync(documentId, i, i);
			});
			client.GetPageCompleted += (s, args) => Step(args, () => {
				pages[(int)args.UserState] = args.Result;
				// With three pages, the third completion, whichever index it carries, shows the
				// preview.
				if(++pagesReceived == pages.Length)
					ShowPreview();
			});
			client.StartBuildAsync(reportName, null, null, null, null);
		}
		void OnBuildStatus(BuildStatus status) {
			// Polling goes on every 200 milliseconds while the build is in progress.
			if(status.Status == TaskStatus.InProgress)
				new Delayer(TimeSpan.FromMilliseconds(200)).Execute(() => client.GetBuildStatusAsync(documentId, null));
			else if(status.Status == TaskStatus.Fault)
				Finish(status.Fault.Message);
			else
				client.GetDocumentDataAsync(documentId, null);
		}
		/// <summary>
		/// Goes on with the next call, or shows the error that ended the build.
		/// </summary>
		void Step(System.ComponentModel.AsyncCompletedEventArgs args, Action next) {
			if(args.Error != null)
				Finish(args.Error.Message);
			else
				next();
		}
		void ShowPreview() {
			// The client is closed before the modal preview opens, as every page is already held.
			Finish(null);
			PrintingSystemBase printingSystem = new PrintingSystemBase();
			printingSystem.Pages.AddRange(pages);
			DocumentPreviewWindow window = new DocumentPreviewWindow { Owner = this, Title = reportName, Width = 900, Height = 700 };
			window.Model = new PrintingSystemPreviewModel(printingSystem) { ServiceUri = serviceUri };
			window.ShowDialog();
			window.Close();
		}
		void Finish(string error) {
			client.CloseAsync();
			previewButton.IsEnabled = true;
			if(error != null)
				MessageBox.Show(error, Title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
