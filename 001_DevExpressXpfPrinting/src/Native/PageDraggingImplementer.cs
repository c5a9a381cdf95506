using System.Windows;
using System.Windows.Input;
using DevExpress.Utils;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// Drags the page of a view with the left mouse button: ByCursor moves the page with the
	/// cursor, the other kinds scroll the view against the cursor.
	/// </summary>
	public class PageDraggingImplementer {
		readonly IPreviewModel model;
		readonly ScrollablePageView view;
		readonly PageDraggingType draggingType;
		Point? lastPosition;

		public PageDraggingImplementer(IPreviewModel model, ScrollablePageView view, PageDraggingType draggingType) {
			Guard.ArgumentNotNull(model, "model");
			Guard.ArgumentNotNull(view, "view");
			this.model = model;
			this.view = view;
			this.draggingType = draggingType;
		}
		internal void StartDragging(MouseButtonEventArgs e) {
			if(model.PageContent == null || !view.CaptureMouse())
				return;
			lastPosition = e.GetPosition(view);
			e.Handled = true;
		}
		internal void Drag(MouseEventArgs e) {
			if(lastPosition == null)
				return;
			Point position = e.GetPosition(view);
			Vector delta = position - lastPosition.Value;
			lastPosition = position;
			if(draggingType == PageDraggingType.ByCursor)
				view.MovePage(delta);
			else
				view.ScrollBy(-delta);
		}
		internal void StopDragging() {
			if(lastPosition == null)
				return;
			lastPosition = null;
			view.ReleaseMouseCapture();
		}
	}
}
