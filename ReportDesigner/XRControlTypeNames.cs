/*
 * Supplies the fully qualified names of report control types under DevExpress.XtraReports.UI as
 * strings, letting callers compare or pass type names without a type reference. Each getter
 * returns a string literal, so repeated reads yield the same interned instance and allocate
 * nothing.
 */
namespace DevExpress.Xpf.ReportDesigner {
    public static class XRControlTypeNames {
        public static string XRChartTypeName { get { return "DevExpress.XtraReports.UI.XRChart"; } }
        public static string XRCheckBoxTypeName { get { return "DevExpress.XtraReports.UI.XRCheckBox"; } }
        /// <summary>
        /// The base control name sits among the specific types; matching against it by string does
        /// not cover derived types, since a string comparison knows nothing of inheritance.
        /// </summary>
        public static string XRControlTypeName { get { return "DevExpress.XtraReports.UI.XRControl"; } }
        public static string XRLabelTypeName { get { return "DevExpress.XtraReports.UI.XRLabel"; } }
        public static string XRLineTypeName { get { return "DevExpress.XtraReports.UI.XRLine"; } }
        public static string XRPageBreakTypeName { get { return "DevExpress.XtraReports.UI.XRPageBreak"; } }
        public static string XRPageInfoTypeName { get { return "DevExpress.XtraReports.UI.XRPageInfo"; } }
        public static string XRPanelTypeName { get { return "DevExpress.XtraReports.UI.XRPanel"; } }
        public static string XRPictureBoxTypeName { get { return "DevExpress.XtraReports.UI.XRPictureBox"; } }
        public static string XRPivotGridTypeName { get { return "DevExpress.XtraReports.UI.XRPivotGrid"; } }
        /// <summary>
        /// XRRichText and XRRichTextBox are distinct names, and an exact comparison keeps them
        /// apart.
        /// </summary>
        public static string XRRichTextTypeName { get { return "DevExpress.XtraReports.UI.XRRichText"; } }
        public static string XRRichTextBoxTypeName { get { return "DevExpress.XtraReports.UI.XRRichTextBox"; } }
        public static string XRShapeTypeName { get { return "DevExpress.XtraReports.UI.XRShape"; } }
        public static string XRSubreportTypeName { get { return "DevExpress.XtraReports.UI.XRSubreport"; } }
        public static string XRTableTypeName { get { return "DevExpress.XtraReports.UI.XRTable"; } }
        /// <summary>
        /// Table cells and rows have their own names, separate from the table itself.
        /// </summary>
        public static string XRTableCellTypeName { get { return "DevExpress.XtraReports.UI.XRTableCell"; } }
        public static string XRTableRowTypeName { get { return "DevExpress.XtraReports.UI.XRTableRow"; } }
        public static string XRZipCodeTypeName { get { return "DevExpress.XtraReports.UI.XRZipCode"; } }
    }
}
