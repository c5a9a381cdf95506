// Stand-in for the outside reporting data contracts: a data source property as the report service
// describes it to the field list.
using System.Runtime.Serialization;
using DevExpress.Data.Browsing.Design;

namespace DevExpress.Data.XtraReports.ServiceModel.DataContracts {
	[DataContract]
	public class PropertyDescriptorProxy {
		public PropertyDescriptorProxy() {
		}
		public PropertyDescriptorProxy(TypeSpecifics specifics) {
			Specifics = specifics;
		}
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string DisplayName { get; set; }
		[DataMember]
		public TypeSpecifics Specifics { get; set; }
		/// <summary>
		/// A list property: its items have properties of their own.
		/// </summary>
		[DataMember]
		public bool IsList { get; set; }
	}
}
