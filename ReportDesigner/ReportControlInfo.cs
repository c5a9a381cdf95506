/*
 * Holds a designer element together with its design name and type name, all set once by the
 * constructor.
 */
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner {
    public class ReportControlInfo {
        public FrameworkElement Element { get; private set; }
        public string DesignName { get; private set; }
        public string TypeName { get; private set; }
        public ReportControlInfo(FrameworkElement element, string name, string typeName) {
            Element = element;
            DesignName = name;
            TypeName = typeName;
        }
    }
}
