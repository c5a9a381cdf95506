/*
 * Groups the change service, dialog service and editors popup service that control editors use,
 * and gives them one EditorBeforeClose event. The constructor rejects null for any of the three
 * services, so the getters never return null. Only code in the same assembly can construct an
 * instance or raise the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using DevExpress.Xpf.ReportDesigner.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner {
    public class EditorServices {
        private readonly IChangeService changeService;
        private readonly IDialogService dialogService;
        private readonly EditorsPopupService editorsPopupService;

        internal EditorServices(IChangeService changeService, IDialogService dialogService, EditorsPopupService editorsPopupService) {
            Guard.ArgumentNotNull(changeService, "changeService");
            Guard.ArgumentNotNull(dialogService, "dialogService");
            Guard.ArgumentNotNull(editorsPopupService, "editorsPopupService");
            this.changeService = changeService;
            this.dialogService = dialogService;
            this.editorsPopupService = editorsPopupService;
        }

        public IChangeService ChangeService { get { return changeService; } }
        public IDialogService DialogService { get { return dialogService; } }
        public EditorsPopupService EditorsPopupService { get { return editorsPopupService; } }

        public event EventHandler EditorBeforeClose;
        /// <summary>
        /// The null check skips raising the event when nothing is subscribed; subscribers receive
        /// EventArgs.Empty.
        /// </summary>
        internal void RaiseEditorBeforeClose() {
            if(EditorBeforeClose != null)
                EditorBeforeClose(this, EventArgs.Empty);
        }
    }
}
