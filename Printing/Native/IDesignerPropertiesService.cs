/*
 * Tells whether an element is being shown inside a visual designer.
 */
using System.Windows;
namespace DevExpress.Xpf.Printing.Native {
    public interface IDesignerPropertiesService {
        bool GetIsInDesignMode(DependencyObject element);
    }
}
