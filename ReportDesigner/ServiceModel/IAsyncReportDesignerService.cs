/*
 * Declares the designer's WCF contract as Begin/End operation pairs for asynchronous calls.
 * StartDesign opens a report by name. Saving, editing, clearing and listing the field-list data
 * sources then identify the report by ReportSessionId. The remaining field-list queries take a
 * DataSourceId and a data member instead. The ServiceKnownType attribute draws the extra
 * serializable types from PrintingServiceKnownTypeContainer, so derived data contracts can cross
 * the wire.
 */
using System;
using System.ServiceModel;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.ServiceModel {
	/// <summary>
	/// The designer contract of the report service: design sessions, edit actions and the field-list
	/// queries, on top of the report contract.
	/// </summary>
	[ServiceContract]
	[ServiceKnownType(PrintingServiceKnownTypeContainer.GetKnownTypesMethodName, typeof(PrintingServiceKnownTypeContainer))]
	public interface IAsyncReportDesignerService : IAsyncReportService {
		/// <summary>
		/// With AsyncPattern set, WCF pairs each BeginX with the EndX of the same name. The End
		/// method takes only the IAsyncResult and returns the operation's result.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginStartDesign(string reportName, AsyncCallback callback, object asyncState);
		/// <summary>
		/// The End call returns the opened report's page; the session id that later calls need is
		/// read by callers from the model.
		/// </summary>
		ReportDesignerPage EndStartDesign(IAsyncResult ar);

		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginSaveReport(ReportSessionId reportId, AsyncCallback callback, object asyncState);
		void EndSaveReport(IAsyncResult ar);

		/// <summary>
		/// Applies the actions in order to the session's report and returns its new page XAML.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginInvokeReportEditing(ReportSessionId reportId, EditActionBase[] editActions, AsyncCallback callback, object asyncState);
		/// <summary>
		/// The returned string is the page XAML after every action in the batch has been applied.
		/// </summary>
		string EndInvokeReportEditing(IAsyncResult ar);

		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginClearReport(ReportSessionId reportId, AsyncCallback callback, object asyncState);
		void EndClearReport(IAsyncResult ar);

		/// <summary>
		/// Field-list queries run in two levels: data sources per session first, then names and
		/// properties per data source and data member.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetDataSourcesForFieldList(ReportSessionId reportId, AsyncCallback callback, object asyncState);
		DataSourceInformation[] EndGetDataSourcesForFieldList(IAsyncResult ar);

		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetDataSourceDisplayNameForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState);
		/// <summary>
		/// Returns the name the field list shows for a data source and data member.
		/// </summary>
		string EndGetDataSourceDisplayNameForFieldList(IAsyncResult ar);

		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetItemPropertiesForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState);
		/// <summary>
		/// Item properties and list item properties are asked for separately, each for one data
		/// source and data member.
		/// </summary>
		PropertyDescriptorProxy[] EndGetItemPropertiesForFieldList(IAsyncResult ar);

		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginGetListItemPropertiesForFieldList(DataSourceId dataSourceId, string dataMember, AsyncCallback callback, object asyncState);
		PropertyDescriptorProxy[] EndGetListItemPropertiesForFieldList(IAsyncResult ar);
	}
}
