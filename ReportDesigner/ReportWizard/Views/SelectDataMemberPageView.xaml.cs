/*
 * Shows a tree of data members split into two fixed, expanded groups: tables and views. FillTables
 * and FillViews replace each group's children, and each child node carries a TableInfoName in its
 * DataContext. SelectedDataMemberName reads and sets the selection through that DataContext. Any
 * change in the tree's selection raises SelectedDataMemberChanged. ShowWaitIndicator passes its
 * flag to the wait indicator's DeferedVisibility.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Data.XtraReports.Wizard.Views;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.ReportDesigner.ReportWizard.Views
{
    public partial class SelectDataMemberPageView : UserControl, ISelectDataMemberPageView
    {
        /// <summary>
        /// These are the two fixed root nodes. Fill calls only add or remove their children, so the
        /// roots themselves stay in place.
        /// </summary>
        readonly TreeViewItem tablesItem;
        readonly TreeViewItem viewsItem;

        /// <summary>
        /// Backing delegate for SelectedDataMemberChanged, invoked from the tree's
        /// selection-changed handler.
        /// </summary>
        EventHandler selectedDataMemberChanged;
        public SelectDataMemberPageView()
        {
            InitializeComponent();

            this.tablesItem = new TreeViewItem { IsExpanded = true, Header = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ReportWizard_Tables) };
            this.viewsItem = new TreeViewItem { IsExpanded = true, Header = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ReportWizard_Views) };
            // Tables is added first, so it appears above Views.
            this.availableItemsTreeView.Items.Add(tablesItem);
            this.availableItemsTreeView.Items.Add(viewsItem);
        }

        #region ISelectDataMemberPageView Members

        public event EventHandler SelectedDataMemberChanged
        {
            add { selectedDataMemberChanged += value; }
            remove { selectedDataMemberChanged -= value; }
        }

        public TableInfoName SelectedDataMemberName
        {
            get
            {
                TreeViewItem item = availableItemsTreeView.FindSelectedItem();
                // A selected node whose DataContext is not a TableInfoName, such as a group root,
                // yields null.
                return (item == null) ? null : item.DataContext as TableInfoName;
            }
            set
            {
                // Null means clear the selection rather than search for a node.
                if (value == null)
                    this.ClearTreeViewSelection();
                else
                {
                    // Nodes are matched with TableInfoName.Equals against the names FillTree
                    // stored.
                    TreeViewItem item = this.FindDataMemberItem(value);
                    item.IsSelected = true;
                }
            }
        }

        TreeViewItem FindDataMemberItem(TableInfoName dataMemberName)
        {
            return availableItemsTreeView.FindItem(x =>
            {
                TableInfoName name = x.DataContext as TableInfoName;
                return name != null && name.Equals(dataMemberName);
            });
        }
        void ClearTreeViewSelection()
        {
            TreeViewItem selectedItem = availableItemsTreeView.FindSelectedItem();
            if (selectedItem != null)
                selectedItem.IsSelected = false;
        }

        public void FillTables(IEnumerable<TableInfo> tables)
        {
            FillTree(tablesItem.Items, tables);
        }
        public void FillViews(IEnumerable<TableInfo> views)
        {
            FillTree(viewsItem.Items, views);
        }

        void FillTree(ItemCollection items, IEnumerable<TableInfo> dataMembers)
        {
            // Clearing first means each fill replaces the group's previous contents, and a null
            // sequence leaves the group empty.
            items.Clear();
            if (dataMembers != null)
            {
                foreach (TableInfo dataMember in dataMembers)
                    items.Add(new TreeViewItem { Header = dataMember.DisplayName, DataContext = dataMember.Name });
            }
        }
        public void ShowWaitIndicator(bool visibility)
        {
            waitIndicator.DeferedVisibility = visibility;
        }
        #endregion

        private void availableItemsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // This fires on every selection change, including clearing through the setter, so
            // listeners re-read SelectedDataMemberName.
            if (selectedDataMemberChanged != null)
                selectedDataMemberChanged(this, EventArgs.Empty);
        }
    }
}
