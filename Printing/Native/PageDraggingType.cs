/*
 * Lists three ways of dragging a page in a view.
 */
namespace DevExpress.Xpf.Printing.Native {
    public enum PageDraggingType {
        DragViaScrollViewer,
        DragViaTransform,
        ByCursor
    }
}
