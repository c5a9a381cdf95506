using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Sends edit actions to the report service.
	/// </summary>
	public interface IEditActionsInvoker {
		void Invoke(EditActionBase[] actions);
	}
}
