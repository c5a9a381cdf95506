/*
 * Code-behind for a wizard page view: it loads its XAML layout and implements the
 * IChooseSummaryOptionsPageView interface.
 */
using System.Windows.Controls;
using DevExpress.Data.XtraReports.Wizard.Views;

namespace DevExpress.Xpf.ReportDesigner.ReportWizard.Views
{
    public partial class ChooseSummaryOptionsPageView : UserControl, IChooseSummaryOptionsPageView
    {
        public ChooseSummaryOptionsPageView()
        {
            InitializeComponent();
        }
    }
}
