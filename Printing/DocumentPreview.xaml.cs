using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// Shows the page of its Model with a toolbar (barManager) that prints, pages, exports and
	/// closes the preview; closePreview is left to the host (DocumentPreviewWindow hides itself).
	/// </summary>
	public partial class DocumentPreview : UserControl {
		public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register("Model", typeof(IDocumentPreviewModel), typeof(DocumentPreview), new PropertyMetadata(null));
		public DocumentPreview() {
			InitializeComponent();
		}
		public IDocumentPreviewModel Model {
			get { return (IDocumentPreviewModel)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}
		void barManager_ItemClick(object sender, ItemClickEventArgs e) {
			if(Model == null)
				return;
			if(e.Item == print)
				Model.Print();
			else if(e.Item == previousPage)
				Model.CurrentPageIndex--;
			else if(e.Item == nextPage)
				Model.CurrentPageIndex++;
			else if(e.Item == exportPdf)
				Model.Export(new PdfExportOptions());
			else if(e.Item == exportHtm)
				Model.Export(new HtmlExportOptions());
			else if(e.Item == exportPdfToWindow)
				Model.ExportToWindow(new PdfExportOptions());
			else if(e.Item == exportHtmToWindow)
				Model.ExportToWindow(new HtmlExportOptions());
		}
	}
}
