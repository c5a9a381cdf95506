/*
 * Identifiers grouped in regions by user interface area: buttons, toolbar, status bar, printing,
 * zoom, navigation, watermark, export, scaling, search, send, page building and page information,
 * followed by an ungrouped tail for dialogs, page setup and messages. No member sets an explicit
 * value, so each one takes the next integer in declaration order; regions and blank lines do not
 * affect numbering.
 */
namespace DevExpress.Xpf.Printing {
	public enum PrintingStringId { 
        #region Buttons
        /// <summary>
        /// Numbering starts here at zero: OK is 0, Cancel is 1 and ToolBarCaption is 2, so
        /// inserting or reordering any member shifts the value of every member after it.
        /// </summary>
        OK,
        Cancel,
        #endregion

        #region Toolbar
        ToolBarCaption,
        #endregion

        #region StatusBar
        StatusBarCaption,
        #endregion

        #region Print
        Print,
        PrintDirect,
        #endregion

        #region Zoom
        Zoom,
        DecreaseZoom,
        IncreaseZoom,
        ZoomToPageWidth,
        ZoomToPageHeight,
        ZoomToWholePage,
        ZoomToTwoPages,
        #endregion

        #region Navigation
        FirstPage,
        PreviousPage,
        NextPage,
        LastPage,
        #endregion

        #region Watermark
        /// <summary>
        /// Watermark members fall into blank-line separated blocks: titles, text options, image
        /// options, a clear action, and an image load error.
        /// </summary>
        Watermark,
        WatermarkTitle,
        TextWatermarkTitle,
        PictureWatermarkTitle, 

        WatermarkText,
        WatermarkTextDirection,
        WatermarkTextColor,
        WatermarkFontName,
        WatermarkFontSize,
        WatermarkFontBold,
        WatermarkFontItalic,
        WatermarkPosition,
        WatermarkPositionInFront,
        WatermarkPositionBehind,
        WatermarkPageRange,
        WatermarkPageRangeAllPages,
        WatermarkPageRangePages,
        WatermarkPageRangeHint, 

        WatermarkLoadImage,
        WatermarkImageSizeMode,
        WatermarkImageHorizontalAlignment,
        WatermarkImageVerticalAlignment,
        WatermarkImageTiling,
        WatermarkTransparency, 

        WatermarkClearAll, 

        WatermarkImageLoadError,
        #endregion

        #region Export
        /// <summary>
        /// Export, Send and ToWindow groups list the formats in the same order, but the Send group
        /// has no Htm member, so the three groups are not index-aligned.
        /// </summary>
        ExportPdf,
        ExportHtm,
        ExportMht,
        ExportRtf,
        ExportXls,
        ExportXlsx,
        ExportCsv,
        ExportTxt,
        ExportImage,
        ExportXps,
        ExportFile,
        #endregion

        #region Scaling

        /// <summary>
        /// The scaling labels come as start and end pairs for an adjust option and a fit option,
        /// followed by two validation error entries.
        /// </summary>
        Scaling,
        Scaling_Adjust_Start_Label,
        Scaling_Adjust_End_Label,
        Scaling_Fit_Start_Label,
        Scaling_Fit_End_Label,
        Scaling_ComboBoxEdit_Validation_Error,
        Scaling_ComboBoxEdit_Validation_OutOfRange_Error,

        #endregion

        #region Search

        Search,

        #endregion

        #region Send
        SendPdf,
        SendMht,
        SendRtf,
        SendXls,
        SendXlsx,
        SendCsv,
        SendTxt,
        SendImage,
        SendXps,
        SendFile,
        #endregion

        #region AssemblingBuilding

        StopPageBuilding,
        #endregion

        #region CurrentPageInformation

        /// <summary>
        /// Display formats for the current page and for zoom.
        /// </summary>
        CurrentPageDisplayFormat,
        ZoomDisplayFormat,

        #endregion

        /// <summary>
        /// From here on the members sit outside any region, although their values still continue
        /// the same sequence.
        /// </summary>
        MsgCaption,
        PageSetup,
        GoToPage,
        PrintPreviewWindowCaption,

        DefaultPrintJobDescription,
        /// <summary>
        /// PDF password options, followed by triples of title, note and field for confirming the
        /// open password and the permissions password.
        /// </summary>
        PdfPasswordSecurityOptions_Title,
        PdfPasswordSecurityOptions_RequireOpenPassword,
        PdfPasswordSecurityOptions_OpenPassword,
        PdfPasswordSecurityOptions_RestrictPermissions,
        PdfPasswordSecurityOptions_PermissionsPassword,
        PdfPasswordSecurityOptions_PrintingPermissions,
        PdfPasswordSecurityOptions_ChangingPermissions,
        PdfPasswordSecurityOptions_EnableCopying,
        PdfPasswordSecurityOptions_EnableScreenReaders,
        RepeatPassword_OpenPassword_Title,
        RepeatPassword_OpenPassword_Note,
        RepeatPassword_OpenPassword,
        RepeatPassword_PermissionsPassword_Title,
        RepeatPassword_PermissionsPassword_Note,
        RepeatPassword_PermissionsPassword,
        RepeatPassword_ConfirmationPasswordDoesNotMatch,
        PageSetupWindowTitle,
        PageSetupMarginsCaptionFormat,
        PageSetupPrinterCaption,
        PageSetupPrinter,
        PageSetupPrinterType,
        PageSetupPrinterPort,
        PageSetupPrinterComment,
        PageSetupPaperCaption,
        PageSetupPaperSize,
        PageSetupOrientationCaption,
        PageSetupOrientationPortrait,
        PageSetupOrientationLandscape,
        PageSetupMarginsLeft,
        PageSetupMarginsTop,
        PageSetupMarginsRight,
        PageSetupMarginsBottom,
        PageSetupMillimeters,
        PageSetupInches,
        ZoomValueItemFormat,
        Open,
        Save,
        Error,
        DocumentMap,
        Refresh,
        Information,
        Parameters,
        ParametersReset,
        ParametersSubmit,
        /// <summary>
        /// These two PDF password members sit apart from the earlier PdfPasswordSecurityOptions
        /// block; moving them next to it would change their values and the values of the members
        /// that follow.
        /// </summary>
        PdfPasswordSecurityOptions_Permissions,
        PdfPasswordSecurityOptions_OpenPasswordHeader,
        Search_EmptyResult,
        PreparingPages,
        PagesArePrepared,

        ExportPdfToWindow,
        ExportHtmToWindow,
        ExportMhtToWindow,
        ExportRtfToWindow,
        ExportXlsToWindow,
        ExportXlsxToWindow,
        ExportCsvToWindow,
        ExportTxtToWindow,
        ExportImageToWindow,
        ExportXpsToWindow,
        ExportFileToWindow,
        ClosePreview,
        Exception_NoPrinterFound,
        /// <summary>
        /// The trailing comma after the last member is allowed by the language and adds no member.
        /// </summary>
        PreviewCaption,
    }
}
