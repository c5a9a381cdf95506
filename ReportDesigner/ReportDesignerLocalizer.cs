/*
 * Supplies the report designer's interface text, keyed by ReportDesignerStringId. One static
 * resource localizer, created when ReportDesignerLocalizer's static fields initialize, answers
 * every GetString call. It passes a new ReportDesignerLocalizer to its base as the source of
 * fallback strings, whose PopulateStringTable fills in the English texts. The XAML markup
 * extension calls the same GetString, so markup and code receive identical text for an id.
 */
using System;
using DevExpress.Utils.Localization;
using System.Resources;
using DevExpress.Xpf.Core;
using System.Windows.Markup;

namespace DevExpress.Xpf.ReportDesigner
{
    /// <summary>
    /// The designer's default (English) strings. GetString reads through ReportDesignerResXLocalizer,
    /// so the LocalizationRes resources come first.
    /// </summary>
    public class ReportDesignerLocalizer : XtraLocalizer<ReportDesignerStringId> {
        /// <summary>
        /// The field is static and readonly, so one resource localizer is built when the type is
        /// first used, and every GetString call shares it for the life of the process.
        /// </summary>
        static readonly XtraLocalizer<ReportDesignerStringId> active = new ReportDesignerResXLocalizer();
        public static string GetString(ReportDesignerStringId id) {
            // The id is passed on unchanged, so the shared localizer alone decides whether a
            // resource entry or the built-in English text is returned.
            return active.GetLocalizedString(id);
        }
        /// <summary>
        /// The base localizer calls this to fill its table of ids and texts. Each AddString pairs
        /// one id with one string, and these strings serve as the fallback for the resource
        /// localizer.
        /// </summary>
        protected override void PopulateStringTable() {
            // A composite format string whose four placeholders are filled in order. For example,
            // the values 10, 20, 100 and 50 give "X: 10  Y: 20  Width: 100  Height: 50", with two
            // spaces between the parts.
            AddString(ReportDesignerStringId.StatusInfoDisplayText, "X: {0}  Y: {1}  Width: {2}  Height: {3}");
            AddString(ReportDesignerStringId.BindingEditorCaption, "Data Binding");
            AddString(ReportDesignerStringId.ImageEditorCaption, "Image");
            AddString(ReportDesignerStringId.FieldList_UnboundFieldsNode, "Unbound Fields");
            AddString(ReportDesignerStringId.FieldList_UnboundLabelNode, "Label");
            AddString(ReportDesignerStringId.FieldList_UnboundCheckboxNode, "Check Box");
            AddString(ReportDesignerStringId.FieldList_UnboundPictureNode, "Picture Box");
            AddString(ReportDesignerStringId.FieldList_NoneNode, "None");
            AddString(ReportDesignerStringId.ReportWizard_Tables, "Tables");
            AddString(ReportDesignerStringId.ReportWizard_Views, "Views");
            AddString(ReportDesignerStringId.Toolbar_Save, "Save");
            AddString(ReportDesignerStringId.Toolbar_DiscardChanges, "Discard Changes");
            AddString(ReportDesignerStringId.Toolbar_LaunchWizard, "Report Wizard");
            AddString(ReportDesignerStringId.Toolbar_PageSetup, "Page Setup");
            AddString(ReportDesignerStringId.Toolbar_EditWatermark, "Watermark");
            AddString(ReportDesignerStringId.Toolbar_Delete, "Delete");
            AddString(ReportDesignerStringId.Toolbar_SelectParent, "Select Parent");
            AddString(ReportDesignerStringId.Toolbar_FontName, "Font");
            AddString(ReportDesignerStringId.Toolbar_FontSize, "Size");
            AddString(ReportDesignerStringId.Toolbar_FontBold, "Bold");
            AddString(ReportDesignerStringId.Toolbar_FontItalic, "Italic");
            AddString(ReportDesignerStringId.Toolbar_FontUnderline, "Underline");
            AddString(ReportDesignerStringId.Toolbar_BackColor, "Background");
            AddString(ReportDesignerStringId.Toolbar_ForeColor, "Foreground");
            AddString(ReportDesignerStringId.Toolbar_TextAlignLeft, "Align Text Left");
            AddString(ReportDesignerStringId.Toolbar_TextAlignCenter, "Center Text");
            AddString(ReportDesignerStringId.Toolbar_TextAlignRight, "Align Text Right");
            AddString(ReportDesignerStringId.Toolbar_TextAlignJustify, "Justify");
            // The texts follow the ids, not the words in their names. "Align Centers" goes with
            // AlignVerticalCenter and "Align Middles" with AlignHorizontalCenter. Keep these pairs
            // together when editing.
            AddString(ReportDesignerStringId.Toolbar_AlignLeft, "Align Lefts");
            AddString(ReportDesignerStringId.Toolbar_AlignVerticalCenter, "Align Centers");
            AddString(ReportDesignerStringId.Toolbar_AlignRight, "Align Rights");
            AddString(ReportDesignerStringId.Toolbar_AlignTop, "Align Tops");
            AddString(ReportDesignerStringId.Toolbar_AlignHorizontalCenter, "Align Middles");
            AddString(ReportDesignerStringId.Toolbar_AlignBottom, "Align Bottoms");
            AddString(ReportDesignerStringId.Toolbar_LayoutSameWidth, "Make Same Width");
            AddString(ReportDesignerStringId.Toolbar_LayoutSameHeight, "Make Same Height");
            AddString(ReportDesignerStringId.Toolbar_LayoutSameSize, "Make Same Size");
            AddString(ReportDesignerStringId.Toolbar_LayoutEqualSpacingHorizontally, "Make Horizontal Spacing Equal");
            AddString(ReportDesignerStringId.Toolbar_LayoutIncreaseHorizontalSpacing, "Increase Horizontal Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutDecreaseHorizontalSpacing, "Decrease Horizontal Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutRemoveHorizontalSpacing, "Remove Horizontal Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutEqualSpacingVertically, "Make Vertical Spacing Equal");
            AddString(ReportDesignerStringId.Toolbar_LayoutIncreaseVerticalSpacing, "Increase Vertical Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutDecreaseVerticalSpacing, "Decrease Vertical Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutRemoveVerticalSpacing, "Remove Vertical Spacing");
            AddString(ReportDesignerStringId.Toolbar_LayoutCenterHorizontally, "Center Horizontally");
            AddString(ReportDesignerStringId.Toolbar_LayoutCenterVertically, "Center Vertically");
            AddString(ReportDesignerStringId.Toolbar_BringToFront, "Bring to Front");
            AddString(ReportDesignerStringId.Toolbar_SendToBack, "Send to Back");
            AddString(ReportDesignerStringId.Toolbar_FieldList, "Field List");
            AddString(ReportDesignerStringId.Toolbar_Zoom, "Zoom");
        }
    }
    /// <summary>
    /// Resource-file localizer whose fallback strings come from ReportDesignerLocalizer.
    /// </summary>
    public class ReportDesignerResXLocalizer : DXResXLocalizer<ReportDesignerStringId> {
        /// <summary>
        /// A fresh ReportDesignerLocalizer is handed to the base, so this resource localizer has
        /// its own filled fallback table, separate from any other instance.
        /// </summary>
        public ReportDesignerResXLocalizer()
            : base(new ReportDesignerLocalizer()) {
        }

        /// <summary>
        /// The base name must match the embedded LocalizationRes resource in this assembly, or
        /// lookups fall back to the default strings.
        /// </summary>
        protected override ResourceManager CreateResourceManagerCore() {
            // Passing this class's own assembly means ResourceManager looks for the neutral
            // resources there. It also searches for culture-specific satellite resources relative
            // to that assembly.
            return new ResourceManager("DevExpress.Xpf.ReportDesigner.LocalizationRes", typeof(ReportDesignerResXLocalizer).Assembly);
        }
    }
    /// <summary>
    /// Lets XAML fetch a localized designer string by its ReportDesignerStringId.
    /// </summary>
    public class ReportDesignerStringIdExtension : MarkupExtension {
        public ReportDesignerStringId StringId { get; set; }
        /// <summary>
        /// The serviceProvider is ignored, and a plain string is returned once, when the markup is
        /// evaluated. Text already loaded into the UI does not update if the localizer later
        /// returns something different.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return ReportDesignerLocalizer.GetString(StringId);
        }
    }
}
