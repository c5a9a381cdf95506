using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using DevExpress.Utils;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Queues one edit action per change; CommitChanges sends the queued actions in one call and
	/// empties the queue. A commit with nothing queued sends nothing. This part of the change service
	/// holds the members whose signatures need no WPF type, so that it loads where WPF is missing
	/// (IChangeService does not: its colour members take WPF colours).
	/// </summary>
	public class ChangeServiceBase {
		readonly IEditActionsInvoker editActionsInvoker;
		readonly List<EditActionBase> actions = new List<EditActionBase>();

		public ChangeServiceBase(IEditActionsInvoker editActionsInvoker) {
			Guard.ArgumentNotNull(editActionsInvoker, "editActionsInvoker");
			this.editActionsInvoker = editActionsInvoker;
		}

		public void CommitChanges() {
			if(actions.Count == 0)
				return;
			EditActionBase[] committedActions = actions.ToArray();
			actions.Clear();
			editActionsInvoker.Invoke(committedActions);
		}
		public void ChangeFontFamily(string controlName, string fontFamilyName) {
			actions.Add(new ChangeFontAction { ControlName = controlName, FontFamilyName = fontFamilyName });
		}
		public void ChangeFontSize(string controlName, int fontSize) {
			actions.Add(new ChangeFontAction { ControlName = controlName, FontSize = fontSize });
		}
		/// <summary>
		/// The watermark travels as the bytes WatermarkProxy.SaveToStream writes.
		/// </summary>
		public void AssignWatermark(WatermarkProxy watermark) {
			using(MemoryStream stream = new MemoryStream()) {
				watermark.SaveToStream(stream);
				actions.Add(new AssignWatermarkAction { Watermark = stream.ToArray() });
			}
		}
		/// <summary>
		/// The page settings travel as their data contract XML, the form the page data is read back
		/// from.
		/// </summary>
		public void ChangePageSettings(XtraPageSettingsBase pageSettings) {
			using(MemoryStream stream = new MemoryStream()) {
				new DataContractSerializer(typeof(XtraPageSettingsBase)).WriteObject(stream, pageSettings);
				actions.Add(new ChangePageSettingsAction { SerializedPageData = stream.ToArray() });
			}
		}
		public void AssignXRBinding(string controlName, XRBindingProxy binding) {
			actions.Add(new AssignXRBindingAction { ControlName = controlName, Binding = binding });
		}
		/// <summary>
		/// Each value is how far that edge moves; positive values move it right or down.
		/// </summary>
		public void Resize(string controlName, double left, double top, double right, double bottom) {
			actions.Add(new ResizeControlAction { ControlName = controlName, Left = (float)left, Top = (float)top, Right = (float)right, Bottom = (float)bottom });
		}
		/// <summary>
		/// x and y are the drop point in the container's own coordinates.
		/// </summary>
		public void DropField(string containerName, double x, double y, FieldInfo fieldInfo, FieldInfo[] cellFieldInfos) {
			actions.Add(new DropFieldAction { ParentName = containerName, Left = (float)x, Top = (float)y, FieldInfo = fieldInfo, CellFieldInfos = cellFieldInfos });
		}
		public void Move(string controlName, double offsetX, double offsetY) {
			actions.Add(new MoveControlAction { ControlName = controlName, OffsetX = (float)offsetX, OffsetY = (float)offsetY });
		}
		public void ChangeText(string controlName, string text) {
			actions.Add(new AssignPropertyAction { ControlName = controlName, PropertyName = "Text", Value = text });
		}
		public void Delete(string controlName) {
			actions.Add(new DeleteControlAction { ControlName = controlName });
		}
		/// <summary>
		/// fontStyle is the whole new style: Bold = 1, Italic = 2, Underline = 4.
		/// </summary>
		public void ChangeFontStyle(string controlName, int fontStyle) {
			actions.Add(new ChangeFontAction { ControlName = controlName, FontStyle = fontStyle });
		}
		public void ExecuteCommand(ExecuteCommandAction action) {
			actions.Add(action);
		}
		public void ChangeImage(string controlName, byte[] image) {
			actions.Add(new ChangeImageAction { ControlName = controlName, Image = image });
		}

		protected void AddAction(EditActionBase action) {
			actions.Add(action);
		}
	}
}
