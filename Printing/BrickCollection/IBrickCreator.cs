/*
 * Contract for building a printing VisualBrick from a UI element, given that element's parent
 * element.
 */
using DevExpress.XtraPrinting;
using System.Windows;
namespace DevExpress.Xpf.Printing.BrickCollection {
    interface IBrickCreator {
        VisualBrick Create(UIElement source, UIElement parent);
    }
}
