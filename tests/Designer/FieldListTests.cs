/*
 * Tests the designer's field list over the "nwind" data source that the service reports for the
 * "Products" report. FieldListPickManager loads nodes asynchronously through its Executor. Wait
 * queues a marker action behind those loads and blocks until it runs, so the assertions see a
 * fully loaded tree. Find wraps the callback-based FindDataMemberNode in the same signal-and-wait
 * pattern, and Describe flattens a node into a short string for comparisons.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraReports.Service.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using Xunit;

namespace Tests.Designer {
	public class FieldListTests : IClassFixture<ServiceFixture> {
		readonly IReportDesignerServiceClient client;
		readonly DataSourceInformation[] dataSources;
		/// <summary>
		/// xUnit builds a new instance for each test, so every test opens its own design session
		/// and fetches the data sources again.
		/// </summary>
		public FieldListTests(ServiceFixture service) {
			client = new ReportDesignerServiceClientFactory().Create(service.Address);
			ReportDesignerPage page = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportDesignerPage>>(h => client.StartDesignCompleted += h, s => client.StartDesignAsync("Products", s)).Result;
			dataSources = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DataSourceInformation[]>>(h => client.GetDataSourcesForFieldListCompleted += h, s => client.GetDataSourcesForFieldListAsync(page.ReportSessionId, s)).Result;
		}
		/// <summary>
		/// The marker only signals after the loads if the executor runs its actions in the order
		/// they were queued; the first test relies on that order.
		/// </summary>
		static void Wait(FieldListPickManager pickManager) {
			ManualResetEvent done = new ManualResetEvent(false);
			pickManager.Executor.AddAction(() => done.Set());
			Assert.True(done.WaitOne(ServiceFixture.Timeout), "The loads did not finish.");
		}
		static FieldListNode Find(FieldListPickManager pickManager, FieldListNode root, string dataMember) {
			// Starts as a non-node string so that a null result can only come from the callback
			// reporting that nothing matched.
			object found = "not called";
			ManualResetEvent done = new ManualResetEvent(false);
			pickManager.FindDataMemberNode(root.ChildNodes, dataMember, node => { found = node; done.Set(); });
			Assert.True(done.WaitOne(ServiceFixture.Timeout), "The search did not call back.");
			return (FieldListNode)found;
		}
		/// <summary>
		/// Lists only the direct children, for example
		/// "Products(ProductName,UnitPrice,Discontinued,Picture)".
		/// </summary>
		static string Describe(FieldListNode node) {
			return node.DisplayName + "(" + string.Join(",", node.ChildNodes.Select(x => x.DisplayName)) + ")";
		}

		[Fact]
		public void FillContentLoadsTheDataSourcesAndTheirMembersBeforeQueuedActionsRun() {
			FieldListPickManager pickManager = new FieldListPickManager(client);
			ObservableCollection<FieldListNode> nodes = new ObservableCollection<FieldListNode>();
			// With true the list begins with a FieldListNoneNode; the second test passes false and
			// gets the data source node alone.
			pickManager.FillContent(nodes, dataSources, true);
			Wait(pickManager);

			Assert.IsType<FieldListNoneNode>(nodes[0]);
			FieldListNode northwind = nodes.Single(x => x.IsDataMemberNode);
			Assert.Equal("Northwind(Products,Categories,ProductsAboveAveragePrice)", Describe(northwind));
			Assert.Equal("Products(ProductName,UnitPrice,Discontinued,Picture)", Describe(northwind.ChildNodes[0]));
			// Index 3 is Picture, following the child order asserted just above.
			FieldListNode picture = northwind.ChildNodes[0].ChildNodes[3];
			Assert.Equal(new object[] { "Products.Picture", TypeSpecifics.Image, "nwind" }, new object[] { picture.DataMember, picture.Specifics, picture.DataSource.Id.Value });
			// The service reported exactly one data source, nwind, with list specifics; the node
			// above carries the same id.
			Assert.Equal(new DataSourceInformation { Id = new DataSourceId("nwind"), Specifics = TypeSpecifics.List }, Assert.Single(dataSources));

			// The path resolves through the Categories table node, which is ChildNodes[1], to its
			// first field; an unknown table or field yields null rather than an error.
			Assert.Same(northwind.ChildNodes[1].ChildNodes[0], Find(pickManager, northwind, "Categories.CategoryName"));
			Assert.Null(Find(pickManager, northwind, "Categories.NoSuchField"));
			Assert.Null(Find(pickManager, northwind, "NoSuchTable.CategoryName"));
		}

		[Fact]
		public void EachPickManagerTakesOnlyTheCompletionsOfItsOwnRequests() {
			FieldListPickManager first = new FieldListPickManager(client), second = new FieldListPickManager(client);
			ObservableCollection<FieldListNode> firstNodes = new ObservableCollection<FieldListNode>(), secondNodes = new ObservableCollection<FieldListNode>();
			first.FillContent(firstNodes, dataSources, false);
			Wait(first);
			second.FillContent(secondNodes, dataSources, false);
			Wait(second);
			Assert.Equal(new[] { "Northwind(Products,Categories,ProductsAboveAveragePrice)" }, secondNodes.Select(Describe));
			Assert.Equal(firstNodes[0].ChildNodes.Select(Describe), secondNodes[0].ChildNodes.Select(Describe));
		}

		[Fact]
		public void BindingsAreBuiltFromDataNodesAndRestoredFromTheirString() {
			FieldListPickManager pickManager = new FieldListPickManager(client);
			ObservableCollection<FieldListNode> nodes = new ObservableCollection<FieldListNode>();
			pickManager.FillContent(nodes, dataSources, true);
			Wait(pickManager);
			// The binding takes the node's data source id and its member path; joined with ';'
			// they form the same string that RestoreFromString reads.
			XRBindingProxy binding = XRBindingHelper.FromFieldListNode(Find(pickManager, nodes[1], "Products.UnitPrice"));
			Assert.Equal("nwind;Products.UnitPrice", binding.DataSource.Value + ";" + binding.DataMember);
			// Neither the none node nor an unbound label node carries data, so neither produces a
			// binding.
			Assert.Null(XRBindingHelper.FromFieldListNode(nodes[0]));
			Assert.Null(XRBindingHelper.FromFieldListNode(new UnboundLabelNode()));

			XRBindingProxy restored = XRBindingHelper.RestoreFromString("nwind;Products.UnitPrice");
			Assert.Equal(binding.DataSource, restored.DataSource);
			Assert.Equal(binding.DataMember, restored.DataMember);
			// Exactly one ';' separator is accepted; a string that splits into three parts gives
			// null.
			Assert.Null(XRBindingHelper.RestoreFromString("nwind;Products;UnitPrice"));
		}
	}
}
