/*
 * Stages an export service operation can be in: None, uploading, uploaded, exporting, downloading,
 * or Cancelled.
 */
namespace DevExpress.Xpf.Printing.Export {
    internal enum ExportServiceOperationWorkStatus {
        None,
        Uploading,
        Uploaded,
        Exporting,
        Downloading,
        Cancelled
    }
}
