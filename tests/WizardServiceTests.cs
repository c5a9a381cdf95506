/*
 * Tests the report wizard client against the service. It lists the nwind data members, splitting
 * tables from views, and creates a report whose XAML file lands in the reports folder. The test
 * then reads that file to check the title label and the field bindings.
 */
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Data.XtraReports.ServiceModel;
using DevExpress.Data.XtraReports.Wizard;
using Xunit;

namespace Tests {
	public class WizardServiceTests {
		/// <summary>
		/// Namespace of the designer's attached properties, used here to read
		/// DesignProperties.XRBinding.
		/// </summary>
		static readonly XNamespace Design = "clr-namespace:DevExpress.Xpf.ReportDesigner.Native;assembly=ReportDesigner";

		/// <summary>
		/// Builds a report model for a table of the nwind source with the given title, and waits
		/// for the new report's name.
		/// </summary>
		static ScalarOperationCompletedEventArgs<string> AddNewReport(IReportWizardServiceClient client, string dataMember, string title) {
			ReportModel model = new ReportModel { DataMemberName = new TableInfoName { DataSourceId = "nwind", Name = dataMember }, Title = title };
			return ServiceFixture.Call<ScalarOperationCompletedEventArgs<string>>(h => client.AddNewReportCompleted += h, s => client.AddNewReportAsync(model, s));
		}

		[Fact]
		public void WizardClientListsTablesAndViewsAndCreatesReport() {
			using(ServiceFixture service = new ServiceFixture()) {
				// This factory method takes the service URI as a string.
				IReportWizardServiceClient client = new ReportWizardServiceClientFactory().CreateForReportService(service.ServiceUri.ToString());
				TableInfo[] dataMembers = ServiceFixture.Call<ScalarOperationCompletedEventArgs<TableInfo[]>>(h => client.GetDataMembersCompleted += h, s => client.GetDataMembersAsync(s)).Result;
				Assert.Equal(new[] { "Products", "Categories" }, dataMembers.Where(x => !x.IsView).Select(x => x.DisplayName));
				Assert.Equal(new TableInfoName { DataSourceId = "nwind", Name = "ProductsAboveAveragePrice" }, dataMembers.Single(x => x.IsView).Name);

				string reportName = AddNewReport(client, "Categories", "Category List").Result;
				// The report name is the title with the space removed.
				Assert.Equal("CategoryList", reportName);
				XElement page = XElement.Load(Path.Combine(service.ReportsFolder, reportName + ".xaml"));
				// Labels come in document order: the title first, then one per field.
				XElement[] labels = page.Descendants().Where(x => x.Name.LocalName == "TextBlock").ToArray();
				Assert.Equal("Category List", (string)labels[0].Attribute("Text"));
				// Bindings use the "source;member" form that XRBindingHelper.RestoreFromString
				// accepts.
				Assert.Equal(new[] { "nwind;Categories.CategoryName", "nwind;Categories.Description" }, labels.Skip(1).Select(x => (string)x.Attribute(Design + "DesignProperties.XRBinding")));
			}
		}
	}
}
