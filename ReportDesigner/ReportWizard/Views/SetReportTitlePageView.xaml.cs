/*
 * Wizard page view that exposes the report title as the text of titleEdit and puts keyboard focus
 * there once the page loads.
 */
#region using

using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.XtraReports.Wizard.Views;

#endregion

namespace DevExpress.Xpf.ReportDesigner.ReportWizard.Views
{
    public partial class SetReportTitlePageView : UserControl, ISetReportTitlePageView
    {
        #region Properties

        public string Title
        {
            // Reads and writes the text box directly, so Title always reflects what the user
            // typed.
            get { return titleEdit.Text; }
            set { titleEdit.Text = value; }
        }

        #endregion

        public SetReportTitlePageView()
        {
            InitializeComponent();
            // Focus is deferred to Loaded because the box is not yet in a live visual tree when
            // the constructor runs.
            Loaded += SetReportTitlePageView_Loaded;
        }

        void SetReportTitlePageView_Loaded(object sender, RoutedEventArgs e)
        {
            titleEdit.Focus();
        }

    }

}
