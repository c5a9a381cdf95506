namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Handles the designer's keyboard input.
	/// </summary>
	public interface IKeyboardService {
		object FocusedElement { get; }
	}
}
