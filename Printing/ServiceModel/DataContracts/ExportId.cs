/*
 * Id of an export task, compared by type and value.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class ExportId : ServiceIdBase {
		public ExportId(string value)
			: base(value) {
		}
	}
}
