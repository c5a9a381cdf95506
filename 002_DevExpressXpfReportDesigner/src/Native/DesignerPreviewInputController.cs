using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The designer's input controller: the base passes the page view's preview mouse input to
	/// Model, the designer's view model, whose hit-test handler takes it.
	/// </summary>
	public class DesignerPreviewInputController : InputController {
	}
}
