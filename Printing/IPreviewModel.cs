using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// What a ScrollablePageView shows and where it sends its mouse input.
	/// </summary>
	public interface IPreviewModel : INotifyPropertyChanged {
		FrameworkElement PageContent { get; }
		/// <summary>
		/// Zoom in percent: 100 shows the page at its actual size.
		/// </summary>
		double Zoom { get; set; }
		InputController InputController { get; }
		void HandlePreviewMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source);
		void HandlePreviewMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source);
		void HandlePreviewMouseMove(MouseEventArgs e, FrameworkElement source);
	}
}
