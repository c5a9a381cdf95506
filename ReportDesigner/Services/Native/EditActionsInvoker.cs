/*
 * Adapts a delegate supplied at construction to IEditActionsInvoker, passing each action array to
 * it unchanged, so the creator decides what invoking edit actions does.
 */
using System;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class EditActionsInvoker : IEditActionsInvoker {
		readonly Action<EditActionBase[]> invokeEditActions;
		public EditActionsInvoker(Action<EditActionBase[]> invokeEditActions) {
			this.invokeEditActions = invokeEditActions;
		}
		#region IEditActionsInvoker Members
		public void Invoke(EditActionBase[] actions) {
			invokeEditActions(actions);
		}
		#endregion
	}
}
