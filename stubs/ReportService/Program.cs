// Starts the stand-in report service: ReportService.exe [port reportsFolder]; without arguments the
// port and the reports folder come from App.config (appSettings Port, ReportsFolder).
using System;
using System.Configuration;
using System.Threading;

namespace DevExpress.XtraReports.Service {
	static class Program {
		static void Main(string[] args) {
			int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
			string reportsFolder = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["ReportsFolder"];
			using(ReportServiceHost host = new ReportServiceHost(port, reportsFolder)) {
				host.Open();
				Console.WriteLine("The report service is at {0}; Ctrl+C stops it.", host.ReportServiceAddress);
				ManualResetEvent stopped = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => {
					e.Cancel = true;
					stopped.Set();
				};
				stopped.WaitOne();
			}
		}
	}
}
