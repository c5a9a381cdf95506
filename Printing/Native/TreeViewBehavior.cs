/*
 * Setting Subscribe to true hooks the tree's SelectedItemChanged and its item container
 * generator's StatusChanged, and setting it to false unhooks them. Root expansion runs at three
 * points: when subscribing, each time the generator's status changes, and whenever ExpandRootNode
 * changes. This is needed because root containers only exist once the generator has made them. The
 * user's selection reaches SelectedItem only through OnSelectedItemChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Printing.Native {
    /// <summary>
    /// Attached behaviour of a TreeView: while subscribed, it puts the item the user selects (with
    /// the mouse or the keyboard) into SelectedItem, two-way bindable, and expands the root items
    /// once ExpandRootNode is true.
    /// </summary>
    public static class TreeViewBehavior {
        /// <summary>
        /// WPF calls OnSubscribeChanged only when the value really changes, so setting true twice
        /// does not add the handlers twice.
        /// </summary>
        public static readonly DependencyProperty SubscribeProperty = DependencyProperty.RegisterAttached("Subscribe", typeof(bool), typeof(TreeViewBehavior), new PropertyMetadata(false, OnSubscribeChanged));
        public static readonly DependencyProperty ExpandRootNodeProperty = DependencyProperty.RegisterAttached("ExpandRootNode", typeof(bool), typeof(TreeViewBehavior), new PropertyMetadata(false, (d, e) => ExpandRootNodes((TreeView)d)));
        /// <summary>
        /// Two-way by default, so a binding to a view-model property receives the user's pick
        /// without stating Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Private and kept per tree: it holds the one StatusChanged delegate, so that
        /// unsubscribing removes the same instance that was added.
        /// </summary>
        static readonly DependencyProperty StatusChangedHandlerProperty = DependencyProperty.RegisterAttached("StatusChangedHandler", typeof(EventHandler), typeof(TreeViewBehavior), new PropertyMetadata(null));

        public static bool GetSubscribe(DependencyObject element) {
            return (bool)element.GetValue(SubscribeProperty);
        }
        public static void SetSubscribe(DependencyObject element, bool value) {
            element.SetValue(SubscribeProperty, value);
        }
        public static bool GetExpandRootNode(DependencyObject element) {
            return (bool)element.GetValue(ExpandRootNodeProperty);
        }
        public static void SetSelectedItem(DependencyObject element, object value) {
            element.SetValue(SelectedItemProperty, value);
        }

        static void OnSubscribeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            TreeView treeView = (TreeView)d;
            EventHandler statusChanged = (EventHandler)treeView.GetValue(StatusChangedHandlerProperty);
            // The delegate is made on the first change and reused after that; a new lambda on each
            // change would differ from the one added, and removing it would leave the first one
            // attached.
            if(statusChanged == null) {
                statusChanged = (s, args) => ExpandRootNodes(treeView);
                treeView.SetValue(StatusChangedHandlerProperty, statusChanged);
            }
            if((bool)e.NewValue) {
                treeView.SelectedItemChanged += OnSelectedItemChanged;
                treeView.ItemContainerGenerator.StatusChanged += statusChanged;
                // Expands at once in case the containers were already generated before
                // subscribing, because StatusChanged would then not fire again.
                ExpandRootNodes(treeView);
            } else {
                treeView.SelectedItemChanged -= OnSelectedItemChanged;
                treeView.ItemContainerGenerator.StatusChanged -= statusChanged;
            }
        }
        /// <summary>
        /// A selection made from code while the user works elsewhere is not the user's pick.
        /// </summary>
        static void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            TreeView treeView = (TreeView)sender;
            if(treeView.IsKeyboardFocusWithin || treeView.IsMouseOver)
                treeView.SetCurrentValue(SelectedItemProperty, e.NewValue);
        }
        /// <summary>
        /// Root items are expanded as their containers are generated; SetCurrentValue keeps any
        /// binding of IsExpanded.
        /// </summary>
        static void ExpandRootNodes(TreeView treeView) {
            // All the conditions are checked on every call, because the three callers run
            // regardless of the other flag. Until the containers are generated, ContainerFromItem
            // would find none.
            if(!GetExpandRootNode(treeView) || !GetSubscribe(treeView) || treeView.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return;
            foreach(object item in treeView.Items) {
                // Only top-level items are walked; an item that has no generated TreeViewItem
                // container is skipped.
                TreeViewItem container = treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if(container != null)
                    container.SetCurrentValue(TreeViewItem.IsExpandedProperty, true);
            }
        }
    }
}
