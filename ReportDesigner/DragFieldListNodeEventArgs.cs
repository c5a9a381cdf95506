using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner {
    /// <summary>
    /// A field list node dragged with the mouse, and the node's element that holds the mouse.
    /// </summary>
    public class DragFieldListNodeEventArgs : EventArgs {
        public DragFieldListNodeEventArgs(MouseEventArgs mouseEventArgs, FieldListNode fieldListNode, FrameworkElement source) {
            MouseEventArgs = mouseEventArgs;
            FieldListNode = fieldListNode;
            Source = source;
        }
        public MouseEventArgs MouseEventArgs { get; private set; }
        public FieldListNode FieldListNode { get; private set; }
        public FrameworkElement Source { get; private set; }
    }
}
