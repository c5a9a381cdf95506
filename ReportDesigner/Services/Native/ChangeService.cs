using System.Windows.Media;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Builds an edit action per change and sends the queued actions on CommitChanges (see
	/// ChangeServiceBase); this part holds the members that take WPF types. Colours are sent as
	/// "#AARRGGBB" strings.
	/// </summary>
	public class ChangeService : ChangeServiceBase, IChangeService {
		public ChangeService(IEditActionsInvoker editActionsInvoker)
			: base(editActionsInvoker) {
		}

		public void ChangeForeColor(string controlName, Color color) {
			AssignColor(controlName, "ForeColor", color);
		}
		public void ChangeBackColor(string controlName, Color color) {
			AssignColor(controlName, "BackColor", color);
		}
		public void ChangeTextAlignment(string controlName, System.Windows.TextAlignment textAlignment) {
			AddAction(new ChangeTextAlignmentAction { ControlName = controlName, TextAlignment = textAlignment });
		}
		void AssignColor(string controlName, string propertyName, Color color) {
			AddAction(new AssignColorPropertyAction { ControlName = controlName, PropertyName = propertyName, Value = color.ToString() });
		}
	}
}
