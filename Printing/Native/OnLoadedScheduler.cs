using System;
using System.Windows;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// Runs an action once the element is loaded: at once if it already is.
	/// </summary>
	public class OnLoadedScheduler {
		public void Schedule(Action action, FrameworkElement element) {
			if(element.IsLoaded) {
				action();
				return;
			}
			RoutedEventHandler handler = null;
			handler = (s, e) => {
				element.Loaded -= handler;
				action();
			};
			element.Loaded += handler;
		}
	}
}
