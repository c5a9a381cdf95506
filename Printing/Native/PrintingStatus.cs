/*
 * A document's generation state: none yet, generating, or generated.
 */
namespace DevExpress.Xpf.Printing.Native {
    public enum PrintingStatus { None, Generating, Generated }
}
