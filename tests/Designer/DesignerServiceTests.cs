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
		XElement SamplePage() {
			return XElement.Load(Path.Combine(service.ReportsFolder, "Products.xaml"));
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

		[Fact]
		public void EditActionsChangeThePageXaml() {
			XElement page = SamplePage();
			ReportService.ApplyEditActions(page, new EditActionBase[] {
				new MoveControlAction { ControlName = "titleLabel", OffsetX = 5, OffsetY = -2 },
				new ResizeControlAction { ControlName = "productNameLabel", Left = -10, Top = 0, Right = 20, Bottom = 5 },
				new ChangeFontAction { ControlName = "unitPriceLabel", FontFamilyName = "Tahoma", FontSize = 16, FontStyle = 2 | 4 },
				new AssignColorPropertyAction { ControlName = "footerLabel", PropertyName = "ForeColor", Value = "#FFFF0000" },
				new AssignPropertyAction { ControlName = "productHeaderLabel", PropertyName = "Text", Value = "Name" },
				new AssignXRBindingAction { ControlName = "priceHeaderLabel", Binding = new XRBindingProxy { DataSource = new DataSourceId("nwind"), DataMember = "Products.Discontinued" } },
				new AssignXRBindingAction { ControlName = "unitPriceLabel" },
				new DropFieldAction { ParentName = "detailBand1", Left = 400, Top = 10, FieldInfo = new FieldInfo { Specifics = TypeSpecifics.Image, Binding = new XRBindingProxy { DataSource = new DataSourceId("nwind"), DataMember = "Products.Picture" } } },
				new DropFieldAction { ParentName = "reportHeaderBand1", Left = 0, Top = 0, FieldInfo = new FieldInfo { Specifics = TypeSpecifics.List }, CellFieldInfos = new[] {
					new FieldInfo { Specifics = TypeSpecifics.String, Binding = new XRBindingProxy { DataSource = new DataSourceId("nwind"), DataMember = "Categories.CategoryName" } },
					new FieldInfo { Specifics = TypeSpecifics.String } } },
				new DeleteControlAction { ControlName = "pictureBox1" }
			});
			XElement title = Control(page, "titleLabel");
			Assert.Equal(new[] { "5", "8" }, new[] { (string)title.Attribute("Canvas.Left"), (string)title.Attribute("Canvas.Top") });
			XElement productName = Control(page, "productNameLabel");
			Assert.Equal(new[] { "-10", "5", "280", "25" }, new[] { "Canvas.Left", "Canvas.Top", "Width", "Height" }.Select(a => (string)productName.Attribute(a)));
			XElement unitPrice = Control(page, "unitPriceLabel");
			Assert.Equal(new[] { "Tahoma", "16", null, "Italic", "Underline", null }, new[] { "FontFamily", "FontSize", "FontWeight", "FontStyle", "TextDecorations", "DesignProperties.XRBinding" }.Select(a => (string)unitPrice.Attribute(a) ?? (string)unitPrice.Attribute(D + a)));
			Assert.Equal("#FFFF0000", (string)Control(page, "footerLabel").Attribute("Foreground"));
			Assert.Equal("Name", (string)Control(page, "productHeaderLabel").Attribute("Text"));
			XElement priceHeader = Control(page, "priceHeaderLabel");
			Assert.Equal(new[] { "[Discontinued]", "nwind;Products.Discontinued" }, new[] { (string)priceHeader.Attribute("Text"), (string)priceHeader.Attribute(D + "DesignProperties.XRBinding") });
			XElement picture = Control(page, "pictureBox2");
			Assert.Equal(new[] { "Border", "detailBand1", "400", "False" }, new[] { picture.Name.LocalName, (string)picture.Parent.Attribute(D + "DesignProperties.Name"), (string)picture.Attribute("Canvas.Left"), (string)picture.Attribute(D + "DesignProperties.HasImage") });
			Assert.DoesNotContain(page.Descendants(), e => (string)e.Attribute(D + "DesignProperties.Name") == "pictureBox1");
			Assert.Equal(new[] { "[CategoryName]:0", "label2:100" }, new[] { "label1", "label2" }.Select(n => (string)Control(page, n).Attribute("Text") + ":" + (string)Control(page, n).Attribute("Canvas.Left")));
		}

		[Fact]
		public void BandsAreStackedBetweenTheMarginsAfterEdits() {
			XElement page = SamplePage();
			ReportService.ApplyEditActions(page, new EditActionBase[] {
				new ResizeControlAction { ControlName = "reportHeaderBand1", Bottom = 40 },
				new ChangeReportMarginsAction { Left = 50, Top = 60, Right = 70, Bottom = 80 }
			});
			XElement detail = Control(page, "detailBand1"), bottomMargin = Control(page, "bottomMarginBand1");
			Assert.Equal(new[] { "50", "60", "80", "190", "696" }, new[] { (string)detail.Attribute("Canvas.Left"), (string)Control(page, "reportHeaderBand1").Attribute("Canvas.Top"), (string)bottomMargin.Attribute("Height"), (string)detail.Attribute("Canvas.Top"), (string)detail.Attribute("Width") });
			Assert.Equal(new[] { "50,60,70,80", "60", "300" }, new[] { "PageMargins", "TopMarginOffset", "BottomMarginOffset" }.Select(a => (string)page.Attribute(D + ("DesignProperties." + a))));
		}
	}
}
