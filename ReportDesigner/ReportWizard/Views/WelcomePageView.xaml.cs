/*
 * Code-behind for the wizard's welcome page that only loads the page's XAML layout.
 */
using System.Windows.Controls;
using DevExpress.Data.XtraReports.Wizard.Views;

namespace DevExpress.Xpf.ReportDesigner.ReportWizard.Views
{
    public partial class WelcomePageView : UserControl, IWelcomePageView
    {

        public WelcomePageView()
        {
            InitializeComponent();
        }
    }
}
