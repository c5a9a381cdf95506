using System.Windows;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// A window shown over the application (Show, ShowDialog) and hidden again with Hide.
	/// </summary>
	public class OverlayWindow : Window {
	}
}
