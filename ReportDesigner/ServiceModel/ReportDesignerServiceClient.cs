/*
 * Wraps an asynchronous report designer service channel in an event-based pattern. Each ...Async
 * method starts a Begin call on the channel and passes it a callback. When the call completes,
 * that callback hands the matching End method and completion event to a helper inherited from
 * ReportServiceClient. Operations that return a value use EndScalarOperation with an event whose
 * arguments are typed to that value. Operations that return nothing use EndVoidOperation with a
 * plain AsyncCompletedEventArgs event. Since completion can come any time after Begin, subscribe
 * to an operation's event before starting it.
 */
using System;
using System.ServiceModel;
using System.Windows.Threading;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using System.ComponentModel;
using DevExpress.Data.Utils.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.ServiceModel {
    public class ReportDesignerServiceClient : ReportServiceClient, IReportDesignerServiceClient {
        /// <summary>
        /// Hides the base Channel behind the designer-specific interface; the cast relies on
        /// base.Channel returning the channel given to the constructor, which is always an
        /// IAsyncReportDesignerService.
        /// </summary>
        protected new IAsyncReportDesignerService Channel {
            get { return (IAsyncReportDesignerService)base.Channel; }
        }
        public ReportDesignerServiceClient(IAsyncReportDesignerService channel): base(channel) { }
        public void StartDesignAsync(string reportName, object asyncState) {
            // The lambda reads Channel when the callback runs, not when the call starts, so End is
            // called on whatever channel the base holds at completion.
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndStartDesign, StartDesignCompleted);
            });
            // asyncState travels with the Begin call, so it is the value found on the IAsyncResult
            // the callback receives.
            Channel.BeginStartDesign(reportName, ac, asyncState);
        }
        /// <summary>
        /// This is the completion event handed to EndScalarOperation for StartDesign; its arguments
        /// are typed to carry a ReportDesignerPage.
        /// </summary>
        public event EventHandler<ScalarOperationCompletedEventArgs<ReportDesignerPage>> StartDesignCompleted;
        public void SaveReportAsync(ReportSessionId reportId, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                // SaveReport returns no result, so it uses the void helper and an
                // AsyncCompletedEventArgs event instead of the scalar pair.
                EndVoidOperation(ar, Channel.EndSaveReport, SaveReportCompleted);
            });
            Channel.BeginSaveReport(reportId, ac, asyncState);
        }
        public event EventHandler<AsyncCompletedEventArgs> SaveReportCompleted;
        /// <summary>
        /// All edit actions go in one array through a single Begin call; the completion event
        /// carries a string.
        /// </summary>
        public void InvokeReportEditingAsync(ReportSessionId reportId, EditActionBase[] editActions, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndInvokeReportEditing, InvokeReportEditingCompleted);
            });
            Channel.BeginInvokeReportEditing(reportId, editActions, ac, asyncState);
        }
        public event EventHandler<ScalarOperationCompletedEventArgs<string>> InvokeReportEditingCompleted;
        public void ClearReportAsync(ReportSessionId reportId, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndVoidOperation(ar, Channel.EndClearReport, ClearReportCompleted);
            });
            Channel.BeginClearReport(reportId, ac, asyncState);
        }
        public event EventHandler<AsyncCompletedEventArgs> ClearReportCompleted;
        /// <summary>
        /// The field-list methods below follow the same Begin/callback/End pairing; this one is
        /// keyed by the report session, the others by a data source id plus data member.
        /// </summary>
        public void GetDataSourcesForFieldListAsync(ReportSessionId reportId, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndGetDataSourcesForFieldList, GetDataSourcesForFieldListCompleted);
            });
            Channel.BeginGetDataSourcesForFieldList(reportId, ac, asyncState);
        }
        public event EventHandler<ScalarOperationCompletedEventArgs<DataSourceInformation[]>> GetDataSourcesForFieldListCompleted;
        public void GetDataSourceDisplayNameForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndGetDataSourceDisplayNameForFieldList, GetDataSourceDisplayNameForFieldListCompleted);
            });
            Channel.BeginGetDataSourceDisplayNameForFieldList(dataSourceId, dataMember, ac, asyncState);
        }
        public event EventHandler<ScalarOperationCompletedEventArgs<string>> GetDataSourceDisplayNameForFieldListCompleted;
        public void GetItemPropertiesForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndGetItemPropertiesForFieldList, GetItemPropertiesForFieldListCompleted);
            });
            Channel.BeginGetItemPropertiesForFieldList(dataSourceId, dataMember, ac, asyncState);
        }
        /// <summary>
        /// Item and list-item properties are separate operations with separate events, though both
        /// events carry PropertyDescriptorProxy arrays.
        /// </summary>
        public event EventHandler<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>> GetItemPropertiesForFieldListCompleted;
        public void GetListItemPropertiesForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState) {
            AsyncCallback ac = new AsyncCallback(ar =>
            {
                EndScalarOperation(ar, Channel.EndGetListItemPropertiesForFieldList, GetListItemPropertiesForFieldListCompleted);
            });
            Channel.BeginGetListItemPropertiesForFieldList(dataSourceId, dataMember, ac, asyncState);
        }
        public event EventHandler<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>> GetListItemPropertiesForFieldListCompleted;
    }
}
