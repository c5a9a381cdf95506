/*
 * Sets an element's cursor, and places the cursor relative to an element.
 */
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Printing {
	public interface ICursorService {
		void SetCursor(FrameworkElement element, Cursor cursor);
		void SetCursorPosition(Point position, FrameworkElement relativeTo);
	}
}
