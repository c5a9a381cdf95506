// Stand-in for the outside reporting data providers: the tables and views a report can take its data from.
using System.Runtime.Serialization;
using DevExpress.Utils;

namespace DevExpress.Data.XtraReports.DataProviders {
	/// <summary>
	/// Names a table or view of a data source; equal when both parts are.
	/// </summary>
	[DataContract]
	public class TableInfoName {
		[DataMember]
		public string DataSourceId { get; set; }
		[DataMember]
		public string Name { get; set; }
		public override bool Equals(object obj) {
			TableInfoName other = obj as TableInfoName;
			return other != null && other.DataSourceId == DataSourceId && other.Name == Name;
		}
		public override int GetHashCode() {
			return HashCodeHelper.CalcHashCode(DataSourceId, Name);
		}
	}
	[DataContract]
	public class TableInfo {
		[DataMember]
		public TableInfoName Name { get; set; }
		[DataMember]
		public string DisplayName { get; set; }
		[DataMember]
		public bool IsView { get; set; }
	}
}
