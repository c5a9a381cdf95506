using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Printing.Native {
    public interface IDesignerPropertiesService {
        bool GetIsInDesignMode(DependencyObject element);
    }
    public interface IExportOptionsConfiguratorService {
        event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> Completed;
        /// <summary>
        /// Returns void; the outcome arrives through the Completed event as
        /// AsyncCompletedEventArgs.
        /// </summary>
        void Configure(ExportOptionsBase options, PrintPreviewOptions previewOptions, AvailableExportModes availableExportModes, List<ExportOptionKind> hiddenOptions);
        ExportOptionContext Context { get; set; }
    }
    public enum PageDraggingType {
        DragViaScrollViewer,
        DragViaTransform,
        ByCursor
    }
    /// <summary>
    /// None is 0, so an unset status reads as None.
    /// </summary>
    public enum PrintingStatus { None, Generating, Generated }
}
