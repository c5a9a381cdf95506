/*
 * Hosts the report service for the tests on its own loopback port and temporary folder, and
 * Dispose releases both. Call turns an event-based async client method into a blocking call that
 * returns its completed event arguments.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using DevExpress.XtraReports.Service;
using Xunit;

namespace Tests {
	/// <summary>
	/// Runs the stand-in report service on a free loopback port with a temporary reports folder that
	/// holds a copy of stubs/ReportService/Reports.
	/// </summary>
	public sealed class ServiceFixture : IDisposable {
		/// <summary>
		/// Upper bound for every wait in these tests.
		/// </summary>
		public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

		public ServiceFixture() {
			ReportsFolder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(ReportsFolder);
			// CallerFilePath gives the compile-time path of this file, so the stubs folder is
			// found relative to the sources. If that folder is absent, the reports folder stays
			// empty.
			string sampleReports = Path.Combine(Path.GetDirectoryName(SourcePath()), "..", "stubs", "ReportService", "Reports");
			if(Directory.Exists(sampleReports))
				foreach(string file in Directory.GetFiles(sampleReports))
					File.Copy(file, Path.Combine(ReportsFolder, Path.GetFileName(file)));
			Host = new ReportServiceHost(FreePort(), ReportsFolder);
			Host.Open();
		}
		public ReportServiceHost Host { get; private set; }
		public string ReportsFolder { get; private set; }
		public Uri ServiceUri { get { return Host.ReportServiceAddress; } }
		public EndpointAddress Address { get { return new EndpointAddress(ServiceUri); } }

		static string SourcePath([CallerFilePath] string path = "") {
			return path;
		}
		static int FreePort() {
			// Port 0 lets the system choose a free port; the listener is stopped so the host can
			// bind to it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
		/// <summary>
		/// Starts an async call with a fresh user state and waits for its completed event.
		/// </summary>
		public static T Call<T>(Action<EventHandler<T>> subscribe, Action<object> start) where T : System.ComponentModel.AsyncCompletedEventArgs {
			// A new object serves as the user state, and the handler compares by reference. Only
			// this call's completion is accepted, even when other calls raise the same event.
			object state = new object();
			T result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			subscribe((s, e) => {
				if(e.UserState == state) {
					result = e;
					done.Set();
				}
			});
			start(state);
			Assert.True(done.WaitOne(Timeout), "The call did not complete.");
			return result;
		}
		public void Dispose() {
			Host.Dispose();
			// Deleted recursively after the host is disposed, along with any report files written
			// during the tests.
			Directory.Delete(ReportsFolder, true);
		}
	}
}
