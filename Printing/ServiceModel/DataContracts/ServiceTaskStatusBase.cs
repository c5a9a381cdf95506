using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	/// <summary>
	/// The state of a task the service runs (a build, an export, a print).
	/// </summary>
	[DataContract]
	public abstract class ServiceTaskStatusBase {
		[DataMember]
		public TaskStatus Status { get; set; }
		/// <summary>
		/// How far the task is, from 0 to 100.
		/// </summary>
		[DataMember]
		public int ProgressPosition { get; set; }
		/// <summary>
		/// What went wrong when Status is Fault.
		/// </summary>
		[DataMember]
		public ServiceFault Fault { get; set; }
	}
}
