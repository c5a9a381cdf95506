using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// A preview model of a document with several pages that can be printed and exported.
	/// </summary>
	public interface IDocumentPreviewModel : IPreviewModel {
		/// <summary>
		/// The index of the page shown; values outside the document's pages are ignored.
		/// </summary>
		int CurrentPageIndex { get; set; }
		void Print();
		/// <summary>
		/// Exports the document into a file the user picks.
		/// </summary>
		void Export(ExportOptionsBase options);
		/// <summary>
		/// Exports the document and opens the result in a browser window.
		/// </summary>
		void ExportToWindow(ExportOptionsBase options);
	}
}
