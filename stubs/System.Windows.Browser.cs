// Stand-in for the browser plug-in API (System.Windows.Browser): outside a browser, focusing the
// plug-in means activating the application's main window.
namespace System.Windows.Browser {
	public static class HtmlPage {
		static readonly HtmlElement plugin = new HtmlElement();
		public static HtmlElement Plugin { get { return plugin; } }
	}
	public class HtmlElement {
		public void Focus() {
			Window window = Application.Current != null ? Application.Current.MainWindow : null;
			if(window != null)
				window.Activate();
		}
	}
}
