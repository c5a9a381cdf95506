/*
 * Callers make any number of change calls and then call CommitChanges once, as DragServiceBase.End
 * does after its moves or resizes, so one drag goes out as one batch. Controls are named by their
 * design name.
 */
using System.Windows.Media;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Collects report changes as edit actions; CommitChanges sends the collected actions at once.
	/// </summary>
	public interface IChangeService {
		void CommitChanges();
		void ChangeForeColor(string controlName, Color color);
		void ChangeBackColor(string controlName, Color color);
		void ChangeFontFamily(string controlName, string fontFamilyName);
		void ChangeFontSize(string controlName, int fontSize);
		void AssignWatermark(WatermarkProxy watermark);
		void ChangePageSettings(XtraPageSettingsBase pageSettings);
		void AssignXRBinding(string controlName, XRBindingProxy binding);
		void Resize(string controlName, double left, double top, double right, double bottom);
		void DropField(string containerName, double x, double y, FieldInfo fieldInfo, FieldInfo[] cellFieldInfos);
		void Move(string controlName, double offsetX, double offsetY);
		void ChangeText(string controlName, string text);
		void Delete(string controlName);
		/// <summary>
		/// The value is the complete new style, so flags are combined: bold and italic together is
		/// 3.
		/// </summary>
		void ChangeFontStyle(string controlName, int fontStyle);
		void ChangeTextAlignment(string controlName, System.Windows.TextAlignment textAlignment);
		/// <summary>
		/// Queues an action the caller has already built, unchanged, while the other members build
		/// their own action.
		/// </summary>
		void ExecuteCommand(ExecuteCommandAction action);
		void ChangeImage(string controlName, byte[] image);
	}
}
