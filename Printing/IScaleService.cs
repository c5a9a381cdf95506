/*
 * Contract for applying scaling to a printing system preview model.
 */
namespace DevExpress.Xpf.Printing {
    public interface IScaleService {
        void Scale(PrintingSystemPreviewModel previewModel);
    }
}
