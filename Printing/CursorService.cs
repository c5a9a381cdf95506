using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Printing {
	public class CursorService : ICursorService {
		public void SetCursor(FrameworkElement element, Cursor cursor) {
			element.Cursor = cursor;
		}
		/// <summary>
		/// Does nothing: a WPF cursor is the system pointer, which follows the mouse by itself.
		/// </summary>
		public void SetCursorPosition(Point position, FrameworkElement relativeTo) {
		}
	}
}
