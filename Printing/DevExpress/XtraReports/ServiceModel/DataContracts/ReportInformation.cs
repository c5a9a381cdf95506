/*
 * A report's name, sent to and from the service as a data contract.
 */
using System.Runtime.Serialization;
namespace DevExpress.XtraReports.ServiceModel.DataContracts {
	[DataContract]
	public class ReportInformation {
		[DataMember]
		public string Name { get; set; }
	}
}
