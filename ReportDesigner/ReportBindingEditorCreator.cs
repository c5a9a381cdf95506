/*
 * Creates a field list control that serves as the binding editor for a report control, and decides
 * whether that editor should be offered at all. A control qualifies only if its element allows
 * client-side binding and the field list service has at least one root node that is neither the
 * none node nor an unbound node. The editor's view model hides unbound root nodes with the same
 * filter. The view model receives the target element only after the control has loaded, and the
 * control is prepared for closing when the editor services raise EditorBeforeClose.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;

namespace DevExpress.Xpf.ReportDesigner
{
    public class ReportBindingEditorCreator : IReportControlEditorCreator
    {
        readonly IFieldListService fieldListService;
        readonly IChangeService changeService;
        /// <summary>
        /// Holds the most recently created editor, and the closing handler acts on it. A second
        /// CreateEditor call replaces both this field and element.
        /// </summary>
        FieldListControl fieldListControl;
        FrameworkElement element;

        public ReportBindingEditorCreator(IFieldListService fieldListService, IChangeService changeService)
        {
            Guard.ArgumentNotNull(fieldListService, "fieldListService");
            Guard.ArgumentNotNull(changeService, "changeService");
            this.fieldListService = fieldListService;
            this.changeService = changeService;
        }
        internal static bool CheckCanXRBindOnClient(DependencyObject obj, IFieldListService fieldListService)
        {
            if (!DesignProperties.GetCanXRBindOnClient(obj))
                return false;
            // A temporary CollectionViewSource applies the filter to the root nodes, and the
            // result is true only if the filtered view is not empty.
            var cvs = new CollectionViewSource();
            cvs.Filter += FilterToCheckIsEditorVisible;
            cvs.Source = fieldListService.RootNodes;
            return !Helper.IsEmpty(cvs.View);
        }
        static void FilterToCheckIsEditorVisible(object sender, FilterEventArgs e)
        {
            // The none node is rejected first, because it offers nothing to bind to, and then the
            // unbound-node check runs.
            if (e.Item is FieldListNoneNode)
            {
                e.Accepted = false;
                return;
            }
            FilterRootNodes(sender, e);
        }
        static void FilterRootNodes(object sender, FilterEventArgs e)
        {
            // The editor's view model uses this same filter, so the visibility check and the
            // editor hide the same unbound nodes.
            e.Accepted = !(e.Item is UnboundNode);
        }
        #region IReportControlEditorCreator Members
        public string Caption { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.BindingEditorCaption); } }
        public System.Windows.Controls.Control CreateEditor(ReportControlInfo controlInfo, EditorServices services, IDictionary<string, object> customProperties)
        {
            this.element = controlInfo.Element;
            var viewModel = new FieldListControlViewModel(fieldListService, services.EditorsPopupService) { CanApplyBinding = true };
            viewModel.FilterRootNode += FilterRootNodes;
            fieldListControl = new FieldListControl() { ViewModel = viewModel };
            // Subscribes once per editor. The handler removes itself, so the services hold no
            // reference to this creator after closing.
            services.EditorBeforeClose += services_EditorBeforeClose;
            // Assigning the element is deferred until fieldListControl has loaded.
            new OnLoadedScheduler().Schedule(delegate
            {
                viewModel.Element = controlInfo.Element;
            }, fieldListControl);
            return fieldListControl;
        }
        void services_EditorBeforeClose(object sender, EventArgs e)
        {
            var services = (EditorServices)sender;
            services.EditorBeforeClose -= services_EditorBeforeClose;
            // Acts on the control stored in the field, which is the one most recently created.
            fieldListControl.PrepareForClosing();
        }
        #endregion
    }
}
