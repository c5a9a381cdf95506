using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class ExportId : ServiceIdBase {
		public ExportId() {
		}
		public ExportId(string value)
			: base(value) {
		}
	}
}
