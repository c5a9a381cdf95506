/*
 * Event arguments for link printing: one reports the page being printed and the total page count,
 * the other reports completion.
 */
namespace DevExpress.Xpf.Printing {
	using System;
	public class LinkPrintProgressEventArgs : EventArgs {
		public int PrintingPageIndex { get; private set; }
		public int PageCount { get; private set; } 
		public LinkPrintProgressEventArgs(int printingPageIndex, int pageCount) {
			PrintingPageIndex = printingPageIndex;
			PageCount = pageCount;
		}
	}  
	public class LinkPrintCompleteEventArgs : EventArgs {
		/// <summary>
		/// Holds the exception passed to the constructor, which may be null.
		/// </summary>
		public Exception Fault { get; private set; }
		public LinkPrintCompleteEventArgs(Exception fault) {
			Fault = fault;
		}
	}
}
