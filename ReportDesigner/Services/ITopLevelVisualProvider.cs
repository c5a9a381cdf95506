using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Gives the top-level visual the designer's overlays are placed in.
	/// </summary>
	public interface ITopLevelVisualProvider {
		UIElement GetTopLevelVisual();
	}
}
