namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Draws the selection frames of the selected controls.
	/// </summary>
	public interface ISelectionPainter {
	}
}
