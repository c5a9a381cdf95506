/*
 * Data contract enumeration of task state: Fault, InProgress or Complete, each marked EnumMember.
 */
using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
    [DataContract]
    public enum TaskStatus {
        [EnumMember]
        Fault,
        [EnumMember]
        InProgress,
        [EnumMember]
        Complete,
    }
}
