/*
 * Contract for an export operation that can start an export or an upload and raises Started and
 * Progress events, the latter carrying document exporting progress.
 */
using System;
namespace DevExpress.Xpf.Printing.Export {
    internal interface IExportingOperationContext {
        event EventHandler Started;
        event EventHandler<DocumentExportingServiceProgressEventArgs> Progress;
        void StartExport();
        void StartUpload();
    }
}
