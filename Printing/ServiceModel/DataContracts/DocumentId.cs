/*
 * Id of a built document, compared by type and value.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class DocumentId : ServiceIdBase {
		public DocumentId(string value)
			: base(value) {
		}
	}
}
