/*
 * Dragging takes three calls in order. StartDragging captures the mouse and records the press
 * point, each Drag moves the page by the movement since the last point, and StopDragging forgets
 * the point and releases the capture. lastPosition links the calls: while it is null, Drag and
 * StopDragging do nothing.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Utils;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// Drags the page of a view with the left mouse button, moving the page with the cursor.
	/// </summary>
	public class PageDraggingImplementer {
		readonly IPreviewModel model;
		readonly ScrollablePageView view;
		Point? lastPosition;

		public PageDraggingImplementer(IPreviewModel model, ScrollablePageView view, PageDraggingType draggingType) {
			Guard.ArgumentNotNull(model, "model");
			Guard.ArgumentNotNull(view, "view");
			this.model = model;
			this.view = view;
		}
		internal void StartDragging(MouseButtonEventArgs e) {
			// Without a page, or if the capture fails, no drag starts and the press is left
			// unhandled.
			if(model.PageContent == null || !view.CaptureMouse())
				return;
			lastPosition = e.GetPosition(view);
			e.Handled = true;
		}
		internal void Drag(MouseEventArgs e) {
			if(lastPosition == null)
				return;
			Point position = e.GetPosition(view);
			// Example: a pointer that goes from (10,10) to (14,7) moves the page by (4,-3).
			Vector delta = position - lastPosition.Value;
			lastPosition = position;
			view.MovePage(delta);
		}
		internal void StopDragging() {
			if(lastPosition == null)
				return;
			lastPosition = null;
			view.ReleaseMouseCapture();
		}
	}
}
