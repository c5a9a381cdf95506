/*
 * Gives the base ancestor binding ReportDesigner as its ancestor type and uses Path unchanged as
 * the binding path.
 */
using System;
using DevExpress.Xpf.Printing;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner {
    public class ReportDesignerBindingExtension : FindAncestorBindingExtension {
        protected override Type AncestorType { get { return typeof(ReportDesigner); } }
        protected override PropertyPath GetBindingPath() {
            return new PropertyPath(Path);
        }
    }
}
