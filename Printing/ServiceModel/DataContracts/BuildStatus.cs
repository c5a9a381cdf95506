/*
 * Status of a build task; it adds nothing to the shared status fields.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class BuildStatus : ServiceTaskStatusBase {
	}
}
