/*
 * Contract for configuring export options together with preview options, the available export
 * modes and a list of option kinds to hide. Completion comes through the Completed event with
 * standard AsyncCompletedEventArgs, and Context holds an ExportOptionContext that callers can get
 * or set.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Printing.Native {
    public interface IExportOptionsConfiguratorService {
        event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> Completed;
        void Configure(ExportOptionsBase options, PrintPreviewOptions previewOptions, AvailableExportModes availableExportModes, List<ExportOptionKind> hiddenOptions);
        ExportOptionContext Context { get; set; }
    }
}
