/*
 * Keeps a BarCheckItem's IsChecked in step with a ToggleCommand<object> set through an attached
 * property. Each time the command changes, a PropertyChanged handler is built, stored on the item
 * in a private attached property and subscribed to the new command. The stored instance is what
 * lets the next change unsubscribe it from the old command, since a freshly built lambda would not
 * match.
 */
using DevExpress.Xpf.Bars;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public static class BarCheckItemBehavior
    {

        #region SyncIsCheckedToggleCommand
        public static readonly DependencyProperty SyncIsCheckedToggleCommandProperty =
                DependencyProperty.RegisterAttached("SyncIsCheckedToggleCommand", typeof(ICommand), typeof(BarCheckItemBehavior), new PropertyMetadata(OnSyncIsCheckedToggleCommandChanged));

        public static ICommand GetSyncIsCheckedToggleCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(SyncIsCheckedToggleCommandProperty);
        }

        public static void SetSyncIsCheckedToggleCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(SyncIsCheckedToggleCommandProperty, value);
        }

        /// <summary>
        /// Holds one handler per item; it is stored before subscribing, so it is present whenever a
        /// command has been subscribed.
        /// </summary>
        static readonly DependencyProperty SyncIsCheckedHandlerProperty =
                DependencyProperty.RegisterAttached("SyncIsCheckedHandler", typeof(PropertyChangedEventHandler), typeof(BarCheckItemBehavior));

        /// <summary>
        /// Only a ToggleCommand&lt;object&gt; is handled; any other command, or null, attaches
        /// nothing. The handler attached to the previous command is detached.
        /// </summary>
        private static void OnSyncIsCheckedToggleCommandChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newToggleCommand = e.NewValue as ToggleCommand<object>;
            // The attached property must sit on a BarCheckItem; on any other element this cast
            // throws InvalidCastException.
            var barCheckItem = (BarCheckItem)sender;
            var oldToggleCommand = e.OldValue as ToggleCommand<object>;
            if (oldToggleCommand != null)
                oldToggleCommand.PropertyChanged -= (PropertyChangedEventHandler)barCheckItem.GetValue(SyncIsCheckedHandlerProperty);
            PropertyChangedEventHandler handler = (s, eventArgs) => { 
                    // Only IsToggled changes are copied into IsChecked; the sync runs one way,
                    // from command to item.
                    if (eventArgs.PropertyName == "IsToggled"){
                        // The lambda captures newToggleCommand, so it reads the command it was
                        // built for, not whatever the property holds later.
                        barCheckItem.IsChecked = newToggleCommand.IsToggled;
                    }
                };                
            barCheckItem.SetValue(SyncIsCheckedHandlerProperty, handler);
            if (newToggleCommand != null)
                newToggleCommand.PropertyChanged += handler;
        }

        #endregion
    }
}
