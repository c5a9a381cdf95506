/*
 * Builds the report designer's field list tree from data sources fetched asynchronously by the
 * service client, and binds designer elements to picked nodes. SafeLoadDataSources sends one
 * request per load cycle. Its completion handler fills rootNodes through the pick manager, then
 * queues three actions on the manager's executor in order: inserting the unbound-fields node at
 * the top, the caller's callback, and RootNodesPopulated. FindDataMemberNode searches the root
 * nodes one after another through that executor and reports the first match or null.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraReports.Service.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class FieldListService : IFieldListService {
		public event EventHandler RootNodesPopulated;
		readonly ObservableCollection<FieldListNode> rootNodes = new ObservableCollection<FieldListNode>();
		readonly ReportDesignerViewModel reportDesignerViewModel;
		readonly IChangeService changeService;
		/// <summary>
		/// Created lazily from the current Client by PickManager; LoadDataSources clears it so the
		/// next use builds a fresh one.
		/// </summary>
		FieldListPickManager pickManager;
		/// <summary>
		/// Set when a request is sent, not when it completes; only LoadDataSources clears it.
		/// </summary>
		bool dataSourcesIsLoaded;
		IReportDesignerServiceClient Client { get { return reportDesignerViewModel.Client; } }
		ReportSessionId ReportSessionId { get { return reportDesignerViewModel.ReportSessionId; } }
		FieldListPickManager PickManager { get { return pickManager ?? (pickManager = new FieldListPickManager(Client)); } }
		public FieldListService(ReportDesignerViewModel reportDesignerViewModel, IChangeService changeService) {
			Guard.ArgumentNotNull(reportDesignerViewModel, "reportDesignerViewModel");
			Guard.ArgumentNotNull(changeService, "changeService");
			this.reportDesignerViewModel = reportDesignerViewModel;
			this.changeService = changeService;
		}
		void client_GetDataSourcesForFieldListCompleted(object sender, ScalarOperationCompletedEventArgs<DataSourceInformation[]> e) {
			Action callback = e.UserState as Action;
			// The handler detaches after one completion and waits until SafeLoadDataSources
			// attaches it again.
			Client.GetDataSourcesForFieldListCompleted -= client_GetDataSourcesForFieldListCompleted;
			PickManager.FillContent(rootNodes, e.Result, true);
			// Queued on the executor, so it runs in order with other queued actions, before the
			// callback and the event.
			PickManager.Executor.AddAction(AddUnboundFields);
			if(callback != null) 
				PickManager.Executor.AddAction(() => callback());
			PickManager.Executor.AddAction(() => { if(RootNodesPopulated != null) RootNodesPopulated(this, EventArgs.Empty); });
		}
		void AddUnboundFields() {
			UnboundFieldsNode unboundFieldsNode = new UnboundFieldsNode(new UnboundLabelNode(), new UnboundCheckboxNode(), new UnboundPictureNode());
			rootNodes.Insert(0, unboundFieldsNode);
		}
		/// <summary>
		/// A null data member reports null without searching.
		/// </summary>
		private void StartFindDataMemberNodeCore(string dataMember, Action<FieldListNode> callback) {
			if(dataMember == null) {
				RaiseCallback(callback, null);
				return;
			}
			FindDataMemberNodeCore(dataMember, 0, callback);
		}
		void SafeLoadDataSources(Action callback = null) {
			// Loads at most once until LoadDataSources resets the flag; without a session id
			// nothing is requested and the callback is dropped. The handler is attached once, even
			// when an earlier request is still pending.
			if(!dataSourcesIsLoaded && ReportSessionId != null) {
				dataSourcesIsLoaded = true;
				Client.GetDataSourcesForFieldListCompleted -= client_GetDataSourcesForFieldListCompleted;
				Client.GetDataSourcesForFieldListCompleted += client_GetDataSourcesForFieldListCompleted;
				Client.GetDataSourcesForFieldListAsync(ReportSessionId, callback);
			}
		}
		/// <summary>
		/// Searches the children of RootNodes[index] and moves to the next root only when the
		/// asynchronous result is null. For example, with three roots and a match in the second,
		/// roots 0 and 1 are searched and the callback receives that node.
		/// </summary>
		void FindDataMemberNodeCore(string dataMember, int index, Action<FieldListNode> callback) {
			if(index >= RootNodes.Count) {
				RaiseCallback(callback, null);
				return;
			}
			PickManager.FindDataMemberNode(RootNodes[index].ChildNodes, dataMember,
				(node) => {
					// The last root ends the search whether or not it matched; a result that is
					// not a FieldListNode becomes null through the as-cast.
					if(node != null || index >= RootNodes.Count - 1)
						RaiseCallback(callback, node as FieldListNode);
					else FindDataMemberNodeCore(dataMember, index + 1, callback);
				}
			);
		}
		/// <summary>
		/// Before any load, the search waits for the data source response; afterwards it is queued
		/// on the executor so it runs after any work already queued there.
		/// </summary>
		public void FindDataMemberNode(string dataMember, Action<FieldListNode> callback) {
			if(!dataSourcesIsLoaded)
				SafeLoadDataSources(() => StartFindDataMemberNodeCore(dataMember, callback));
			else PickManager.Executor.AddAction(() => StartFindDataMemberNodeCore(dataMember, callback));
		}
		private static void RaiseCallback(Action<FieldListNode> callback, FieldListNode fieldListNode) {
			if(callback != null)
				callback(fieldListNode);
		}
		#region IFieldListService implementation
		public void ApplyBinding(FrameworkElement element, FieldListNode node) {
			// Binds the element, found by its design name, to the node's binding and commits
			// immediately.
			changeService.AssignXRBinding(element.GetDesignName(), XRBindingHelper.FromFieldListNode(node));
			changeService.CommitChanges();
		}
		/// <summary>
		/// Forces a reload: clears the flag and drops the pick manager so a new one is built from
		/// the current Client, then sends the request again.
		/// </summary>
		public void LoadDataSources() {
			dataSourcesIsLoaded = false;
			pickManager = null;
			SafeLoadDataSources();
		}
		public ObservableCollection<FieldListNode> RootNodes { get { return rootNodes; } }
		#endregion
	}
}
