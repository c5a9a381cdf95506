using System.Runtime.Serialization;
namespace DevExpress.XtraReports.ServiceModel.DataContracts {
	/// <summary>
	/// Value travels as an object: its type must be known to the contracts
	/// (PrintingServiceKnownTypeContainer).
	/// </summary>
	[DataContract]
	public class ReportParameter {
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public object Value { get; set; }
	}
}
