/*
 * Declares the designer's calls to the report service in the event-based asynchronous style: each
 * XxxAsync method is paired with an XxxCompleted event of the same name, so a handler has to be
 * attached before the call for its result to be seen. Design starts from a report name; later
 * calls name the open report by ReportSessionId, and the field-list queries name a data source by
 * DataSourceId and data member.
 */
using System;
using System.ComponentModel;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.ServiceModel {
	/// <summary>
	/// Client of the designer contract: each Async method raises its Completed event with the
	/// result or the error.
	/// </summary>
	public interface IReportDesignerServiceClient : IReportServiceClient {
		/// <summary>
		/// The only call keyed by a report name; its result is a ReportDesignerPage.
		/// </summary>
		void StartDesignAsync(string reportName, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<ReportDesignerPage>> StartDesignCompleted;
		void SaveReportAsync(ReportSessionId reportId, object asyncState);
		event EventHandler<AsyncCompletedEventArgs> SaveReportCompleted;
		/// <summary>
		/// Takes the same EditActionBase array that IEditActionsInvoker.Invoke receives, and the
		/// completion carries back a string.
		/// </summary>
		void InvokeReportEditingAsync(ReportSessionId reportId, EditActionBase[] editActions, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<string>> InvokeReportEditingCompleted;
		void ClearReportAsync(ReportSessionId reportId, object asyncState);
		event EventHandler<AsyncCompletedEventArgs> ClearReportCompleted;
		/// <summary>
		/// Lists the report's data sources; the three calls below then query one of them by its
		/// DataSourceId and a data member.
		/// </summary>
		void GetDataSourcesForFieldListAsync(ReportSessionId reportId, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<DataSourceInformation[]>> GetDataSourcesForFieldListCompleted;
		void GetDataSourceDisplayNameForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<string>> GetDataSourceDisplayNameForFieldListCompleted;
		void GetItemPropertiesForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>> GetItemPropertiesForFieldListCompleted;
		void GetListItemPropertiesForFieldListAsync(DataSourceId dataSourceId, string dataMember, object asyncState);
		event EventHandler<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>> GetListItemPropertiesForFieldListCompleted;
	}
}
