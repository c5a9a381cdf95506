using System.Windows.Controls;
namespace DevExpress.Xpf.Printing.Native {
    /// <summary>
    /// The panel an overlay window shows its content (such as a wizard) in.
    /// </summary>
    public class InfoPanel : ContentControl {
    }
}
