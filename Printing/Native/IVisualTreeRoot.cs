/*
 * Contract for a visual tree root that holds one UIElement as its Content and carries an Active
 * flag that can be read or switched.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using DevExpress.Xpf.Printing.BrickCollection;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing.Export;
using System.Windows.Controls;
using DevExpress.XtraPrinting.Native;
namespace DevExpress.Xpf.Printing.Native {
    internal interface IVisualTreeRoot {
        bool Active { get; set; }
        UIElement Content { get; set; }
    }
}
