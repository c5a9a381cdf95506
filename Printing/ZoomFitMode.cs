namespace DevExpress.Xpf.Printing {
    /// <summary>
    /// PageWidth is 0 and therefore the default fit mode.
    /// </summary>
    public enum ZoomFitMode {
        PageWidth,
        PageHeight,
        WholePage,
    }
}
