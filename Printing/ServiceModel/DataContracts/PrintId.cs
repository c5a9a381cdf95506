/*
 * Id of a print task, compared by type and value.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class PrintId : ServiceIdBase {
		public PrintId(string value)
			: base(value) {
		}
	}
}
