// Stand-in for the outside report wizard model: what the wizard's pages fill in and the report service
// builds the new report from.
using System.Runtime.Serialization;
using DevExpress.Data.XtraReports.DataProviders;

namespace DevExpress.Data.XtraReports.Wizard {
	[DataContract]
	public class ReportModel {
		/// <summary>
		/// The table or view the report shows.
		/// </summary>
		[DataMember]
		public TableInfoName DataMemberName { get; set; }
		[DataMember]
		public string Title { get; set; }
	}
	/// <summary>
	/// Registered for the column pages, which the stand-in wizard does not run.
	/// </summary>
	public interface IColumnInfoCache {
	}
	public class ColumnInfoCache : IColumnInfoCache {
	}
}
