/*
 * Contract for editing a page's watermark, given the current watermark and the page count;
 * EditCompleted is raised with WatermarkServiceEventArgs.
 */
using System;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Printing.Services;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Printing {
    public interface IWatermarkService {
        event EventHandler<WatermarkServiceEventArgs> EditCompleted;
        void Edit(Page page, WatermarkProxy currentWatermark, int pagesCount);
    }
}
