using System.Windows.Input;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Cursors shown while a field is dragged over the page.
	/// </summary>
	public static class DesignerCustomCursors {
		public static Cursor UnavailableCursor { get { return Cursors.No; } }
		public static Cursor DragAddCursor { get { return Cursors.Cross; } }
		public static Cursor DragBindCursor { get { return Cursors.Hand; } }
	}
}
