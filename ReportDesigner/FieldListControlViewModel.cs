using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Data.Browsing.Design;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using DevExpress.XtraReports.Service.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner {
    /// <summary>
    /// View model of a field list: the service's root nodes that the FilterRootNode handlers accept,
    /// with the node of the element's binding selected. When CanApplyBinding is set, picking a field
    /// (or the "none" node) binds the element to it and closes the editors popup.
    /// </summary>
    public class FieldListControlViewModel : INotifyPropertyChanged {
        readonly IFieldListService fieldListService;
        readonly EditorsPopupService editorsPopupService;
        readonly CollectionViewSource rootNodes = new CollectionViewSource();
        FrameworkElement element;
        FieldListNode selectedNode;
        FieldListNode boundNode;

        public event PropertyChangedEventHandler PropertyChanged;
        public event FilterEventHandler FilterRootNode;

        public FieldListControlViewModel(IFieldListService fieldListService, EditorsPopupService editorsPopupService) {
            Guard.ArgumentNotNull(fieldListService, "fieldListService");
            Guard.ArgumentNotNull(editorsPopupService, "editorsPopupService");
            this.fieldListService = fieldListService;
            this.editorsPopupService = editorsPopupService;
            rootNodes.Filter += (s, e) => {
                if(FilterRootNode != null)
                    FilterRootNode(this, e);
            };
            rootNodes.Source = fieldListService.RootNodes;
            fieldListService.RootNodesPopulated += fieldListService_RootNodesPopulated;
        }

        public ICollectionView RootNodes { get { return rootNodes.View; } }
        public bool CanApplyBinding { get; set; }
        public bool CanExpandRootNodes { get { return fieldListService.RootNodes.Count > 0; } }

        public FrameworkElement Element {
            get { return element; }
            set {
                element = value;
                ShowBoundNode();
            }
        }

        /// <summary>
        /// The node the user picked in the tree; a bindable one (or the "none" node) other than the
        /// bound one is applied.
        /// </summary>
        public FieldListNode SelectedNode {
            get { return selectedNode; }
            set {
                selectedNode = value;
                if(!CanApplyBinding || element == null || value == null || value == boundNode)
                    return;
                if(!(value is FieldListNoneNode) && !value.Specifics.CanBindTo())
                    return;
                fieldListService.ApplyBinding(element, value);
                editorsPopupService.ClosePopup();
            }
        }

        public void LoadDataSources() {
            fieldListService.LoadDataSources();
        }

        void ShowBoundNode() {
            FrameworkElement shownElement = element;
            string bindingString = element != null ? DesignProperties.GetXRBinding(element) : null;
            XRBindingProxy binding = string.IsNullOrEmpty(bindingString) ? null : XRBindingHelper.RestoreFromString(bindingString);
            fieldListService.FindDataMemberNode(binding != null ? binding.DataMember : null, node => {
                if(shownElement != element)
                    return;
                if(selectedNode != null)
                    selectedNode.IsSelected = false;
                if(boundNode != null)
                    boundNode.IsSelected = false;
                boundNode = node ?? fieldListService.RootNodes.OfType<FieldListNoneNode>().FirstOrDefault();
                if(boundNode == null)
                    return;
                for(FieldListNode parent = boundNode.Parent; parent != null; parent = parent.Parent)
                    parent.IsExpanded = true;
                boundNode.IsSelected = true;
            });
        }

        void fieldListService_RootNodesPopulated(object sender, EventArgs e) {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CanExpandRootNodes"));
        }
    }
}
