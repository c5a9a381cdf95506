using System.Windows;
using System.Windows.Documents;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// A document paginator whose pages are the elements GetPageContent gives. A page is as large
	/// as its element's Width and Height, or PageSize where they are not set.
	/// </summary>
	public abstract class PaginatorBase : DocumentPaginator {
		Size pageSize = new Size(816, 1056);
		public override bool IsPageCountValid { get { return true; } }
		public override Size PageSize {
			get { return pageSize; }
			set { pageSize = value; }
		}
		public override IDocumentPaginatorSource Source { get { return null; } }
		public override DocumentPage GetPage(int pageNumber) {
			FrameworkElement pageContent = GetPageContent(pageNumber);
			Size size = new Size(double.IsNaN(pageContent.Width) ? pageSize.Width : pageContent.Width, double.IsNaN(pageContent.Height) ? pageSize.Height : pageContent.Height);
			pageContent.Measure(size);
			pageContent.Arrange(new Rect(size));
			pageContent.UpdateLayout();
			return new DocumentPage(pageContent, size, new Rect(size), new Rect(size));
		}
		protected abstract FrameworkElement GetPageContent(int pageNumber);
	}
}
