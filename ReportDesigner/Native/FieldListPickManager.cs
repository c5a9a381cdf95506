using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Builds field list nodes from the designer service: a node per data source and per member.
	/// A list's members are loaded when the list is a data source, when its parent is expanded, or
	/// when a search passes through it. Each request carries its completion as the async state,
	/// so the completion events of the shared client are paired with their requests.
	/// </summary>
	public class FieldListPickManager : PickManagerBase {
		class DataMemberNode : FieldListNode {
			public DataMemberNode(DataSourceInformation dataSource, string dataMember, PropertyDescriptorProxy property)
				: base(dataSource, dataMember, property.DisplayName, property.IsList, property, new FieldListNode[0]) {
			}
		}
		readonly IReportDesignerServiceClient client;
		readonly ActionExecutor executor = new ActionExecutor();
		public FieldListPickManager(IReportDesignerServiceClient client) {
			Guard.ArgumentNotNull(client, "client");
			this.client = client;
			client.GetDataSourceDisplayNameForFieldListCompleted += (s, e) => OnCompleted(e, () => e.Result);
			client.GetItemPropertiesForFieldListCompleted += (s, e) => OnCompleted(e, () => e.Result);
			client.GetListItemPropertiesForFieldListCompleted += (s, e) => OnCompleted(e, () => e.Result);
		}
		public ActionExecutor Executor { get { return executor; } }
		/// <summary>
		/// Replaces the nodes with the "none" node (when asked) and a node per data source. The data
		/// source nodes are added together, in the given order, once their names and members are loaded.
		/// </summary>
		public void FillContent(IList<FieldListNode> nodes, DataSourceInformation[] dataSources, bool addNoneNode) {
			executor.Invoke(() => {
				nodes.Clear();
				if(addNoneNode)
					nodes.Add(new FieldListNoneNode());
				FieldListNode[] dataSourceNodes = new FieldListNode[dataSources.Length];
				for(int i = 0; i < dataSources.Length; i++) {
					int index = i;
					DataSourceInformation dataSource = dataSources[i];
					Request(client.GetDataSourceDisplayNameForFieldListAsync, dataSource.Id, string.Empty, displayName => {
						var property = new PropertyDescriptorProxy(dataSource.Specifics) { Name = string.Empty, DisplayName = (string)displayName, IsList = true };
						dataSourceNodes[index] = CreateNode(dataSource, string.Empty, property);
						LoadChildNodes(dataSourceNodes[index], true);
					});
				}
				executor.AddAction(() => {
					foreach(FieldListNode node in dataSourceNodes)
						if(node != null)
							nodes.Add(node);
				});
			});
		}
		/// <summary>
		/// Calls back with the node of the data member among the nodes and their descendants, or with
		/// null; the lists on the member's path are loaded on the way.
		/// </summary>
		public void FindDataMemberNode(IList<FieldListNode> nodes, string dataMember, Action<object> callback) {
			executor.Invoke(() => {
				foreach(FieldListNode node in nodes) {
					if(!node.IsDataMemberNode)
						continue;
					if(node.DataMember == dataMember) {
						callback(node);
						return;
					}
					if(node.IsList && dataMember.StartsWith(node.DataMember + ".", StringComparison.Ordinal)) {
						LoadChildNodes(node, false);
						executor.AddAction(() => FindDataMemberNode(node.ChildNodes, dataMember, callback));
						return;
					}
				}
				callback(null);
			});
		}
		FieldListNode CreateNode(DataSourceInformation dataSource, string dataMember, PropertyDescriptorProxy property) {
			var node = new DataMemberNode(dataSource, dataMember, property);
			// An expanded list shows its members, so their own members are loaded for their expanders.
			node.Expanded += (s, e) => executor.Invoke(() => {
				foreach(FieldListNode child in node.ChildNodes)
					LoadChildNodes(child, false);
			});
			return node;
		}
		void LoadChildNodes(FieldListNode node, bool loadGrandchildren) {
			if(!node.IsList || node.ChildNodesRequested)
				return;
			node.ChildNodesRequested = true;
			Action<DataSourceId, string, object> query = node.DataMember.Length == 0 ? (Action<DataSourceId, string, object>)client.GetItemPropertiesForFieldListAsync : client.GetListItemPropertiesForFieldListAsync;
			Request(query, node.DataSource.Id, node.DataMember, properties => {
				foreach(PropertyDescriptorProxy property in (PropertyDescriptorProxy[])properties) {
					FieldListNode child = CreateNode(node.DataSource, node.DataMember.Length == 0 ? property.Name : node.DataMember + "." + property.Name, property);
					child.Parent = node;
					node.ChildNodes.Add(child);
					if(loadGrandchildren || node.IsExpanded)
						LoadChildNodes(child, false);
				}
			});
		}
		void Request(Action<DataSourceId, string, object> query, DataSourceId dataSourceId, string dataMember, Action<object> complete) {
			executor.BeginLoad(complete, () => query(dataSourceId, dataMember, complete));
		}
		void OnCompleted(AsyncCompletedEventArgs e, Func<object> getResult) {
			if(e.UserState == null)
				return;
			executor.EndLoad(e.UserState, () => {
				if(e.Error == null && !e.Cancelled)
					((Action<object>)e.UserState)(getResult());
			});
		}
	}
}
