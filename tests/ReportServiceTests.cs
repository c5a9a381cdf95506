/*
 * Tests the report service client end to end. Each test starts its own ServiceFixture and writes a
 * one-page Sales.xaml into its reports folder. One test walks through report information,
 * building, page fetching and printing, polling each status until it leaves InProgress. The other
 * test checks that a type registered as known survives the round trip as a parameter's object
 * value.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using Xunit;

namespace Tests {
	public class ReportServiceTests {
		/// <summary>
		/// A page sized 816 by 1056 with one text; GetPage must return this exact string.
		/// </summary>
		const string ReportXaml = "<Canvas xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Width=\"816\" Height=\"1056\"><TextBlock Text=\"Sales\" /></Canvas>";

		/// <summary>
		/// Data contract used as a parameter value; it is registered as a known type before the
		/// fixture starts.
		/// </summary>
		[DataContract]
		public class Money {
			[DataMember]
			public decimal Amount { get; set; }
		}

		/// <summary>
		/// Uses a fresh fixture rather than a class fixture so Sales.xaml lands in a new folder;
		/// callers dispose it through using.
		/// </summary>
		static ServiceFixture StartService() {
			ServiceFixture service = new ServiceFixture();
			File.WriteAllText(Path.Combine(service.ReportsFolder, "Sales.xaml"), ReportXaml);
			return service;
		}
		/// <summary>
		/// Polls with no delay and returns the first status that is no longer InProgress, whether
		/// complete or faulted.
		/// </summary>
		static T WaitForStatus<T>(Func<T> getStatus) where T : ServiceTaskStatusBase {
			T status;
			do
				status = getStatus();
			while(status.Status == TaskStatus.InProgress);
			return status;
		}

		[Fact]
		public void ReportClientBuildsServesPagesAndPrints() {
			using(ServiceFixture service = StartService()) {
				IReportServiceClient client = new ReportServiceClientFactory().Create(service.Address);
				Assert.Equal("Sales", ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportInformation>>(h => client.GetReportInformationCompleted += h, s => client.GetReportInformationAsync("Sales", s)).Result.Name);
				// An unknown report name arrives as a FaultException in Error, not as a result.
				Assert.IsAssignableFrom<FaultException>(ServiceFixture.Call<ScalarOperationCompletedEventArgs<ReportInformation>>(h => client.GetReportInformationCompleted += h, s => client.GetReportInformationAsync("Missing", s)).Error);

				DocumentId document = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DocumentId>>(h => client.StartBuildCompleted += h, s => client.StartBuildAsync("Sales", null, null, null, s)).Result;
				BuildStatus build = WaitForStatus(() => ServiceFixture.Call<ScalarOperationCompletedEventArgs<BuildStatus>>(h => client.GetBuildStatusCompleted += h, s => client.GetBuildStatusAsync(document, s)).Result);
				Assert.Equal(TaskStatus.Complete, build.Status);
				// The built document has one page; GetPage below uses index 0 for it.
				Assert.Equal(1, ServiceFixture.Call<ScalarOperationCompletedEventArgs<DocumentData>>(h => client.GetDocumentDataCompleted += h, s => client.GetDocumentDataAsync(document, s)).Result.PageCount);
				Assert.Equal(ReportXaml, ServiceFixture.Call<ScalarOperationCompletedEventArgs<string>>(h => client.GetPageCompleted += h, s => client.GetPageAsync(document, 0, s)).Result);

				PrintId print = ServiceFixture.Call<ScalarOperationCompletedEventArgs<PrintId>>(h => client.StartPrintCompleted += h, s => client.StartPrintAsync(document, s)).Result;
				Assert.Equal(TaskStatus.Complete, WaitForStatus(() => ServiceFixture.Call<ScalarOperationCompletedEventArgs<PrintStatus>>(h => client.GetPrintStatusCompleted += h, s => client.GetPrintStatusAsync(print, s)).Result).Status);
				Assert.NotEmpty(ServiceFixture.Call<ScalarOperationCompletedEventArgs<byte[]>>(h => client.GetPrintDocumentCompleted += h, s => client.GetPrintDocumentAsync(print, s)).Result);

				// Stops the print job before the build that produced its document.
				Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.StopPrintCompleted += h, s => client.StopPrintAsync(print, s)).Error);
				Assert.Null(ServiceFixture.Call<AsyncCompletedEventArgs>(h => client.StopBuildCompleted += h, s => client.StopBuildAsync(document, s)).Error);
			}
		}

		[Fact]
		public void TypeRegisteredAsKnownTravelsAsAnObjectDataMember() {
			// Registered before the service and client exist, so both sides know the type.
			PrintingServiceKnownTypeContainer.RegisterKnownType<Money>();
			using(ServiceFixture service = StartService()) {
				IReportServiceClient client = new ReportServiceClientFactory().Create(service.Address);
				ReportParameter[] parameters = { new ReportParameter { Name = "Price", Value = new Money { Amount = 12.5m } } };
				DocumentId document = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DocumentId>>(h => client.StartBuildCompleted += h, s => client.StartBuildAsync("Sales", parameters, null, null, s)).Result;
				ReportParameter parameter = ServiceFixture.Call<ScalarOperationCompletedEventArgs<DocumentData>>(h => client.GetDocumentDataCompleted += h, s => client.GetDocumentDataAsync(document, s)).Result.Parameters.Single();
				Assert.Equal("Price", parameter.Name);
				// IsType requires exactly Money, not only something that can be converted to it.
				Assert.Equal(12.5m, Assert.IsType<Money>(parameter.Value).Amount);
			}
		}
	}
}
