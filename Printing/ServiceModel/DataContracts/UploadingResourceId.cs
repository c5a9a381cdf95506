/*
 * Id of an upload in progress, which the service returns from StartUpload.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class UploadingResourceId : ServiceIdBase {
		public UploadingResourceId(string value)
			: base(value) {
		}
	}
}
