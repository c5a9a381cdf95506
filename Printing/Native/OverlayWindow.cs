using System.ComponentModel;
using System.Windows;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// A window shown over the application (Show, ShowDialog) and hidden again with Hide.
	/// </summary>
	public class OverlayWindow : Window {
		/// <summary>
		/// Closed by the user while shown, the window is only hidden, so that it can be shown again.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
			if(IsVisible) {
				e.Cancel = true;
				Hide();
			}
		}
	}
}
