using System;
using DevExpress.Utils;
using DevExpress.Xpf.Printing.ServiceModel.DataContracts;

namespace DevExpress.Xpf.Printing.ServiceModel {
	/// <summary>
	/// Base of a multi-step operation on a service client. instanceId is the asyncState of every call
	/// the operation makes; delayer runs the next status query after the status update interval.
	/// </summary>
	public abstract class ServiceOperationBase {
		protected readonly object instanceId = new object();
		protected readonly Delayer delayer;
		protected DocumentId documentId;
		protected ServiceOperationBase(IExportServiceClient client, TimeSpan statusUpdateInterval) {
			Guard.ArgumentNotNull(client, "client");
			Client = client;
			delayer = new Delayer(statusUpdateInterval);
		}
		protected IExportServiceClient Client { get; private set; }
		protected abstract void UnsubscribeClientEvents();
	}
}
