/*
 * Paginates a document held as one XAML string per page: the page count is the number of strings,
 * and each requested page is parsed into a new element that PaginatorBase then sizes.
 * XamlReaderHelper parses XAML from a string or from a whole stream.
 */
namespace DevExpress.Xpf.Printing.Native {
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Markup;

	public class XamlDocumentPaginator : PaginatorBase {
		readonly string[] pages;
		public XamlDocumentPaginator(string[] pages) {
			DevExpress.Utils.Guard.ArgumentNotNull(pages, "pages");
			this.pages = pages;
		}
		public override int PageCount { get { return pages.Length; } }
		protected override FrameworkElement GetPageContent(int pageNumber) {
			return XamlReaderHelper.Load(pages[pageNumber]);
		}
	}
	public static class XamlReaderHelper {
		public static FrameworkElement Load(Stream source) {
			// Disposing the reader also closes the source stream.
			using(StreamReader reader = new StreamReader(source)) {
				string xaml = reader.ReadToEnd();
				return (FrameworkElement)XamlReader.Parse(xaml);
			}			
		}
		public static FrameworkElement Load(string source) {
			return (FrameworkElement)XamlReader.Parse(source);
		}
	}
}
