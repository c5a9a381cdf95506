/*
 * Extension methods that first reject a null event argument and then read either the design name
 * or the report control type name attached to the event's Target element.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Service;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner {
    public static class CustomizeReportControlEditorEventArgsExtensions {
        public static string GetXRControlName(this CustomizeReportControlEditorEventArgs e) {
            Guard.ArgumentNotNull(e, "e");
            return DesignProperties.GetName(e.Target);
        }
        public static string GetXRControlTypeName(this CustomizeReportControlEditorEventArgs e) {
            Guard.ArgumentNotNull(e, "e");
            return DesignProperties.GetXRControlTypeName(e.Target);
        }
    } }
