using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Service;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using Xunit;

namespace Tests {
	public class DesignerServiceTests : IClassFixture<ServiceFixture> {
		static readonly XNamespace D = "clr-namespace:DevExpress.Xpf.ReportDesigner.Native;assembly=ReportDesigner";
		readonly ServiceFixture service;
		public DesignerServiceTests(ServiceFixture service) {
			this.service = service;
		}
		IReportDesignerServiceClient NewClient() {
			return new ReportDesignerServiceClientFactory().Create(service.Address);
		}
		static XElement Control(XElement page, string name) {
			return page.Descendants().Single(e => (string)e.Attribute(D + "DesignProperties.Name") == name);
		}

		[Fact]
		public void DesignerClientOperationsReachTheServiceAndComplete() {
			IReportDesignerServiceClient client = NewClient();
			ReportDesignerPage page = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportDesignerPage>>(h => client.StartDesignCompleted += h, s => client.StartDesignAsync("Products", s)).Result;
			Assert.NotNull(page.ReportSessionId.Value);
			Assert.Equal("[ProductName]", (string)Control(XElement.Parse(page.Xaml), "productNameLabel").Attribute("Text"));
			XtraPageSettingsBase settings = (XtraPageSettingsBase)new DataContractSerializer(typeof(XtraPageSettingsBase)).ReadObject(new MemoryStream(page.PageData));
			Assert.Equal(new[] { 816f, 1056f, 96f }, new[] { settings.PaperWidth, settings.PaperHeight, settings.MarginsF.Left });

			DataSourceInformation[] dataSources = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DataSourceInformation[]>>(h => client.GetDataSourcesForFieldListCompleted += h, s => client.GetDataSourcesForFieldListAsync(page.ReportSessionId, s)).Result;
			DataSourceId nwind = dataSources.Single().Id;
			Assert.Equal("Northwind", ServiceFixture.Call<ScalarOperationCompletedEventArgs<string>>(h => client.GetDataSourceDisplayNameForFieldListCompleted += h, s => client.GetDataSourceDisplayNameForFieldListAsync(nwind, "", s)).Result);
			PropertyDescriptorProxy[] tables = ServiceFixture.Call<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>>(h => client.GetItemPropertiesForFieldListCompleted += h, s => client.GetItemPropertiesForFieldListAsync(nwind, "", s)).Result;
			Assert.Equal(new[] { "Products", "Categories", "ProductsAboveAveragePrice" }, tables.Select(p => p.Name));
			Assert.True(tables.All(p => p.IsList && p.Specifics == TypeSpecifics.List));
			PropertyDescriptorProxy[] fields = ServiceFixture.Call<ScalarOperationCompletedEventArgs<PropertyDescriptorProxy[]>>(h => client.GetListItemPropertiesForFieldListCompleted += h, s => client.GetListItemPropertiesForFieldListAsync(nwind, "Products", s)).Result;
			Assert.Equal(new[] { "ProductName:String", "UnitPrice:Number", "Discontinued:Boolean", "Picture:Image" }, fields.Select(p => p.Name + ":" + p.Specifics));

			string reportFile = Path.Combine(service.ReportsFolder, "Products.xaml");
			string original = File.ReadAllText(reportFile);
			File.WriteAllText(reportFile, "<Canvas />");
			Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.SaveReportCompleted += h, s => client.SaveReportAsync(page.ReportSessionId, s)).Error);
			Assert.True(XNode.DeepEquals(XElement.Parse(original), XElement.Load(reportFile)));

			Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.ClearReportCompleted += h, s => client.ClearReportAsync(page.ReportSessionId, s)).Error);
			Assert.NotNull(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.SaveReportCompleted += h, s => client.SaveReportAsync(page.ReportSessionId, s)).Error);
		}

		[Fact]
		public void StartDesignOfAMissingReportCompletesWithTheServiceError() {
			IReportDesignerServiceClient client = NewClient();
			ScalarOperationCompletedEventArgs<ReportDesignerPage> e = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportDesignerPage>>(h => client.StartDesignCompleted += h, s => client.StartDesignAsync("NoSuchReport", s));
			Assert.IsAssignableFrom<FaultException>(e.Error);
		}
	}
}
