using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// Message boxes, file dialogs that return the chosen file opened, and a browser window.
	/// </summary>
	public class DialogService : IDialogService {
		public void ShowError(string text, string caption) {
			MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Error);
		}
		public void ShowInformation(string text, string caption) {
			MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Information);
		}
		/// <summary>
		/// The file created for writing, or null when the user cancels.
		/// </summary>
		public Stream ShowSaveFileDialog(string caption, string filter, int filterIndex, string initialDirectory, string fileName) {
			SaveFileDialog dialog = new SaveFileDialog { Title = caption, Filter = filter, FilterIndex = filterIndex, InitialDirectory = initialDirectory, FileName = fileName };
			return dialog.ShowDialog() == true ? dialog.OpenFile() : null;
		}
		public Stream ShowOpenFileDialog(string caption, string filter) {
			string fileName;
			return ShowOpenFileDialog(caption, filter, out fileName);
		}
		/// <summary>
		/// The file opened for reading, or null (and a null fileName) when the user cancels.
		/// </summary>
		public Stream ShowOpenFileDialog(string caption, string filter, out string fileName) {
			OpenFileDialog dialog = new OpenFileDialog { Title = caption, Filter = filter };
			bool accepted = dialog.ShowDialog() == true;
			fileName = accepted ? dialog.FileName : null;
			return accepted ? dialog.OpenFile() : null;
		}
		public void ShowHtmlPage(Uri uri) {
			new Window { Title = uri.ToString(), Width = 800, Height = 600, Content = new WebBrowser { Source = uri } }.Show();
		}
	}
}
