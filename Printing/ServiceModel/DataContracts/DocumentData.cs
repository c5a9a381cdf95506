using System.Runtime.Serialization;
using DevExpress.XtraReports.ServiceModel.DataContracts;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class DocumentData {
		[DataMember]
		public int PageCount { get; set; }
		/// <summary>
		/// The parameters the document was built with.
		/// </summary>
		[DataMember]
		public ReportParameter[] Parameters { get; set; }
	}
}
