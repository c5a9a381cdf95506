/*
 * Asks the report wizard service, asynchronously, for its data members and passes them to the
 * callback as two arrays: tables first, then views.
 */
using System;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Data.XtraReports.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.ReportWizard.PickManager {
    /// <summary>
    /// Lists the report service's tables and views for the wizard's data member page.
    /// </summary>
    public class ReportWizardPickManager : PickManagerBase {
        readonly IReportWizardServiceClient client;
        public ReportWizardPickManager(IReportWizardServiceClient client) {
            this.client = client;
        }
        /// <summary>
        /// A failed call lists nothing.
        /// </summary>
        public override void GetDataMembers(Action<TableInfo[], TableInfo[]> callback) {
            // Declared before it is assigned so the handler can unsubscribe itself; it runs for
            // one completion only.
            EventHandler<ScalarOperationCompletedEventArgs<TableInfo[]>> completed = null;
            completed = (sender, e) => {
                client.GetDataMembersCompleted -= completed;
                // An error or a cancellation gives two empty arrays. A result of Orders (table)
                // and Totals (view) gives ([Orders], [Totals]).
                TableInfo[] dataMembers = e.Error == null && !e.Cancelled ? e.Result : new TableInfo[0];
                callback(dataMembers.Where(x => !x.IsView).ToArray(), dataMembers.Where(x => x.IsView).ToArray());
            };
            client.GetDataMembersCompleted += completed;
            // No user state is passed; completion is matched only through the handler above.
            client.GetDataMembersAsync(null);
        }
    }
}
