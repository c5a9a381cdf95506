/*
 * Contract through which printing code shows error and information messages, save and open file
 * dialogs, and HTML pages. The file dialogs hand back a Stream for the chosen file, and one open
 * overload also returns the chosen file name through an out parameter.
 */
using System.IO;
using System;
namespace DevExpress.Xpf.Printing {
    public interface IDialogService {
        void ShowError(string text, string caption);
        void ShowInformation(string text, string caption);
        Stream ShowSaveFileDialog(string caption, string filter, int filterIndex, string initialDirectory, string fileName);
        Stream ShowOpenFileDialog(string caption, string filter);
        Stream ShowOpenFileDialog(string caption, string filter, out string fileName);
        void ShowHtmlPage(Uri uri);
    }
}
