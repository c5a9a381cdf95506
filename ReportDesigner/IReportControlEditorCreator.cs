/*
 * Defines the contract for objects that supply a caption and build a WPF editor control for one
 * report control's information.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner {
    public interface IReportControlEditorCreator {
        string Caption { get;}
        Control CreateEditor(ReportControlInfo controlInfo, EditorServices services, IDictionary<string, object> customProperties);
    }
}
