using System.Runtime.Serialization;
namespace DevExpress.Xpf.Printing.ServiceModel.DataContracts {
	/// <summary>
	/// An id the service hands out; two ids of one type are equal when their values are.
	/// </summary>
	[DataContract]
	public abstract class ServiceIdBase {
		protected ServiceIdBase(string value) {
			Value = value;
		}
		[DataMember]
		public string Value { get; set; }
		public override bool Equals(object obj) {
			ServiceIdBase other = obj as ServiceIdBase;
			return other != null && other.GetType() == GetType() && other.Value == Value;
		}
		public override int GetHashCode() {
			return Value == null ? 0 : Value.GetHashCode();
		}
		public override string ToString() {
			return Value;
		}
	}
}
