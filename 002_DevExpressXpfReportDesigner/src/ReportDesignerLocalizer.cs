using System;
using DevExpress.Utils.Localization;
using System.Resources;
using DevExpress.Xpf.Core;
using System.Windows.Markup;

namespace DevExpress.Xpf.ReportDesigner
{
    /// <summary>
    /// Resource-file localizer whose fallback strings come from ReportDesignerLocalizer.
    /// </summary>
    public class ReportDesignerResXLocalizer : DXResXLocalizer<ReportDesignerStringId> {
        public ReportDesignerResXLocalizer()
            : base(new ReportDesignerLocalizer()) {
        }

        /// <summary>
        /// The base name must match the embedded LocalizationRes resource in this assembly, or
        /// lookups fall back to the default strings.
        /// </summary>
        protected override ResourceManager CreateResourceManagerCore() {
            return new ResourceManager("DevExpress.Xpf.ReportDesigner.LocalizationRes", typeof(ReportDesignerResXLocalizer).Assembly);
        }
    }
    /// <summary>
    /// Lets XAML fetch a localized designer string by its ReportDesignerStringId.
    /// </summary>
    public class ReportDesignerStringIdExtension : MarkupExtension {
        public ReportDesignerStringId StringId { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return ReportDesignerLocalizer.GetString(StringId);
        }
    }
}
