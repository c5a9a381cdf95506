/*
 * Status of a print task; it adds nothing to the shared fields.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	[DataContract]
	public class PrintStatus : ServiceTaskStatusBase {
	}
}
