/*
 * Checks that a report designer client can open a design session for the "Products" report, read
 * the control tree and page settings it returns, and then save and clear that session. Each async
 * operation goes through ServiceFixture.Call, which blocks until the completed event carrying that
 * call's own user state arrives.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Xpf.ReportDesigner.ServiceModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using Xunit;

namespace Tests.Designer {
	public class DesignerServiceTests : IClassFixture<ServiceFixture> {
		/// <summary>
		/// XAML namespace of the designer's attached properties; Control matches elements on its
		/// DesignProperties.Name attribute.
		/// </summary>
		static readonly XNamespace D = "clr-namespace:DevExpress.Xpf.ReportDesigner.Native;assembly=ReportDesigner";
		readonly ServiceFixture service;
		public DesignerServiceTests(ServiceFixture service) {
			this.service = service;
		}
		IReportDesignerServiceClient NewClient() {
			return new ReportDesignerServiceClientFactory().Create(service.Address);
		}
		/// <summary>
		/// Single throws when no element or more than one element carries the name, so a missing or
		/// duplicated control name fails the test.
		/// </summary>
		static XElement Control(XElement page, string name) {
			return page.Descendants().Single(e => (string)e.Attribute(D + "DesignProperties.Name") == name);
		}

		[Fact]
		public void DesignerClientOperationsReachTheServiceAndComplete() {
			IReportDesignerServiceClient client = NewClient();
			ReportDesignerPage page = ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportDesignerPage>>(h => client.StartDesignCompleted += h, s => client.StartDesignAsync("Products", s)).Result;
			Assert.NotNull(page.ReportSessionId.Value);
			Assert.Equal("[ProductName]", (string)Control(XElement.Parse(page.Xaml), "productNameLabel").Attribute("Text"));
			// PageData holds DataContractSerializer output, so it is read back with a serializer
			// declared for the same type.
			XtraPageSettingsBase settings = (XtraPageSettingsBase)new DataContractSerializer(typeof(XtraPageSettingsBase)).ReadObject(new MemoryStream(page.PageData));
			// Paper width, height and left margin are compared as one array, so a failure shows
			// all three values together.
			Assert.Equal(new[] { 816f, 1056f, 96f }, new[] { settings.PaperWidth, settings.PaperHeight, settings.MarginsF.Left });

			// Save and clear return no value, so a null Error is the only sign that each one
			// succeeded.
			Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.SaveReportCompleted += h, s => client.SaveReportAsync(page.ReportSessionId, s)).Error);
			Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.ClearReportCompleted += h, s => client.ClearReportAsync(page.ReportSessionId, s)).Error);
		}
	}
}
