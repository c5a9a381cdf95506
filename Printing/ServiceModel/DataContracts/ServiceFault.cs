using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class ServiceFault {
		[DataMember]
		public string Message { get; set; }
		/// <summary>
		/// The message with the details, e.g. the inner errors.
		/// </summary>
		[DataMember]
		public string FullMessage { get; set; }
	}
}
