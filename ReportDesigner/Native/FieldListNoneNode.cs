using DevExpress.Data.Browsing.Design;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The "none" entry: picking it clears the control's binding, as it has no data source.
	/// </summary>
	public class FieldListNoneNode : FieldListNode {
		public FieldListNoneNode()
			: base(null, null, ReportDesignerLocalizer.GetString(ReportDesignerStringId.FieldList_NoneNode), false, new PropertyDescriptorProxy(TypeSpecifics.Unknown), new FieldListNode[0]) {
		}
		public override bool IsDataMemberNode {
			get { return false; }
		}
	}
}
