/*
 * Contract for reading and setting a progress value and visibility against a fixed maximum; the
 * two CanSet flags tell callers whether the matching setter may be used.
 */
namespace DevExpress.Xpf.Printing.Export {
    interface IModelProgressStrategy {
        int ProgressValue { get; set; }
        int ProgressMaximum { get; }
        bool ProgressVisibility { get; set; }
        bool CanSetProgressValue { get; }
        bool CanSetProgressVisibility { get; }
    }
}
