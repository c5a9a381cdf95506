/*
 * Two scaling modes: adjust by an explicit percent, or fit to page width.
 */
namespace DevExpress.Xpf.Printing.Native {
    public enum ScaleMode {AdjustToPercent, FitToPageWidth};
}
