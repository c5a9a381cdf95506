/*
 * Turns left-button presses, moves and releases on field list tree nodes into three drag events
 * for outside handlers. Each handler reads the FieldListNode attached to the sending element and
 * passes it, the mouse arguments and the element to a raise helper. The mouseLeftButtonPressed
 * flag is shared between the handlers, so move events report a drag only between a press and its
 * release. ExpandRootNodes switches on a binding that controls root-node expansion in the tree
 * view, and PrepareForClosing turns off that tree view's behavior subscription.
 */
using DevExpress.Xpf.ReportDesigner.Native;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DevExpress.Xpf.ReportDesigner {
    public partial class FieldListControl : UserControl {
        /// <summary>
        /// Set on left-button down and cleared on up. Node_MouseMove raises drag events only while
        /// it is true, so the pointer passing over nodes with no button held raises nothing.
        /// </summary>
        bool mouseLeftButtonPressed;
        /// <summary>
        /// Links a visual element to the FieldListNode it shows. The mouse handlers read it from
        /// the sender, so an element without this value set produces events whose node is null.
        /// </summary>
        public static readonly DependencyProperty FieldListNodeProperty = DependencyProperty.RegisterAttached("FieldListNode", typeof(FieldListNode), typeof(FieldListControl), new PropertyMetadata(null));
        public static FieldListNode GetFieldListNode(DependencyObject obj) {
            return (FieldListNode)obj.GetValue(FieldListNodeProperty);
        }
        public static void SetFieldListNode(DependencyObject obj, FieldListNode value) {
            obj.SetValue(FieldListNodeProperty, value);
        }
        /// <summary>
        /// Defaults to false. Only a change to true has an effect, through
        /// OnExpandRootNodesChanged.
        /// </summary>
        public static readonly DependencyProperty ExpandRootNodesProperty = DependencyProperty.Register("ExpandRootNodes",
            typeof(bool), typeof(FieldListControl), new PropertyMetadata(false, OnExpandRootNodesChanged));

        public bool ExpandRootNodes {
            get { return (bool)GetValue(ExpandRootNodesProperty); }
            set { SetValue(ExpandRootNodesProperty, value); }
        }
        
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel",
            typeof(FieldListControlViewModel), typeof(FieldListControl), new PropertyMetadata(null));

        public FieldListControlViewModel ViewModel {
            get { return (FieldListControlViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// Raised in order: started on button down, DragFieldListNode on each move while the button
        /// is held, and DropFieldListNode on button up. All three use the same argument type.
        /// </summary>
        public event EventHandler<DragFieldListNodeEventArgs> DragFieldListNodeStarted;
        public event EventHandler<DragFieldListNodeEventArgs> DragFieldListNode;
        public event EventHandler<DragFieldListNodeEventArgs> DropFieldListNode;

        public FieldListControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Switches off the TreeViewBehavior subscription on treeView. Call it when the control is
        /// being closed.
        /// </summary>
        public void PrepareForClosing() {
            DevExpress.Xpf.Printing.Native.TreeViewBehavior.SetSubscribe(treeView, false);
        }

        private void Node_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            mouseLeftButtonPressed = true;
            FrameworkElement source = (FrameworkElement)sender;
            FieldListNode fieldListNode =  GetFieldListNode(source);
            RaiseDragFieldListNodeStarted(e, fieldListNode, source);
            // Capturing the mouse after the start event sends later move and up events to this
            // element even if the pointer leaves it. As a result, the drop is reported by the node
            // where the drag began.
            source.CaptureMouse();
        }
        
        private void Node_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // The flag is cleared and the drop is raised before capture is released, which ends
            // the press-move-release sequence.
            mouseLeftButtonPressed = false;
            FrameworkElement source = (FrameworkElement)sender;
            FieldListNode fieldListNode = GetFieldListNode(source);
            RaiseDropFieldListNode(e, fieldListNode, source);
            source.ReleaseMouseCapture();
        }

        private void Node_MouseMove(object sender, MouseEventArgs e) {
            if (!mouseLeftButtonPressed) return;
            FrameworkElement source = (FrameworkElement)sender;
            FieldListNode fieldListNode = GetFieldListNode(source);
            RaiseDragFieldListNode(e, fieldListNode, source);
        }

        /// <summary>
        /// Each raise helper builds a new DragFieldListNodeEventArgs only when a handler is
        /// attached.
        /// </summary>
        void RaiseDragFieldListNodeStarted(MouseEventArgs mouseEventArgs, FieldListNode fieldListNode, FrameworkElement source) {
            if (DragFieldListNodeStarted != null) {
                DragFieldListNodeStarted(this, new DragFieldListNodeEventArgs(mouseEventArgs, fieldListNode, source));
            }
        }

        void RaiseDragFieldListNode(MouseEventArgs mouseEventArgs, FieldListNode fieldListNode, FrameworkElement source) {
            if (DragFieldListNode != null) {
                DragFieldListNode(this, new DragFieldListNodeEventArgs(mouseEventArgs, fieldListNode, source));
            }
        }

        void RaiseDropFieldListNode(MouseEventArgs mouseEventArgs, FieldListNode fieldListNode, FrameworkElement source) {
            if (DropFieldListNode != null) {
                DropFieldListNode(this, new DragFieldListNodeEventArgs(mouseEventArgs, fieldListNode, source));
            }
        }

        /// <summary>
        /// The binding is installed only when the new value is true. Its CanExpandRootNodes path is
        /// resolved against the tree view's DataContext.
        /// </summary>
        static void OnExpandRootNodesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            FieldListControl control = (FieldListControl)d;
            if ((bool)e.NewValue) {
                BindingOperations.SetBinding(control.treeView, DevExpress.Xpf.Printing.Native.TreeViewBehavior.ExpandRootNodeProperty, new Binding("CanExpandRootNodes"));
            }
        }
    }
}
