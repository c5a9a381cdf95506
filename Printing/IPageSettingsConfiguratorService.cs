/*
 * Contract for a service that adjusts a supplied set of page settings.
 */
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Printing {
    public interface IPageSettingsConfiguratorService {
        void Configure(XtraPageSettingsBase pageSettings);
    }
}
