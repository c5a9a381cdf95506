using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner {
    /// <summary>
    /// Lets the host add or remove the editor creators offered for a report control before its
    /// smart tag is shown.
    /// </summary>
    public class CustomizeReportControlEditorEventArgs : EventArgs {
        public FrameworkElement Target { get; private set; }
        public IList<IReportControlEditorCreator> EditorCreators { get; private set; }
        public CustomizeReportControlEditorEventArgs(FrameworkElement target, IList<IReportControlEditorCreator> editorCreators) {
            Target = target;
            EditorCreators = editorCreators;
        }
    }
}
