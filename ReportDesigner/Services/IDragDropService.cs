using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Handles field-list nodes dragged over and dropped on the page.
	/// </summary>
	public interface IDragDropService {
		void HandleDragFieldListNode(DragFieldListNodeEventArgs e);
		void HandleDropFieldListNode(DragFieldListNodeEventArgs e);
	}
}
