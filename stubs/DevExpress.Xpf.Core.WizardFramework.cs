// Stand-in for the outside wizard frame control: the current page's view above Back, Next, Finish and
// Cancel buttons.
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.WizardFramework;

namespace DevExpress.Xpf.Core.WizardFramework {
	public class WizardView : UserControl, IWizardView {
		readonly ContentControl page = new ContentControl { Margin = new Thickness(8) };
		readonly StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
		readonly Button back, next, finish;
		public event EventHandler Back;
		public event EventHandler Next;
		public event EventHandler Finish;
		public event EventHandler Cancel;

		public WizardView() {
			Width = 500;
			Height = 400;
			back = AddButton("Back", delegate { Raise(Back); });
			next = AddButton("Next", delegate { Raise(Next); });
			finish = AddButton("Finish", delegate { Raise(Finish); });
			AddButton("Cancel", delegate { Raise(Cancel); });
			DockPanel panel = new DockPanel();
			DockPanel.SetDock(buttons, Dock.Bottom);
			panel.Children.Add(buttons);
			panel.Children.Add(page);
			Content = panel;
		}
		public void ShowPage(object pageView, bool canGoBack, bool canGoNext, bool canFinish) {
			page.Content = pageView;
			back.IsEnabled = canGoBack;
			next.IsEnabled = canGoNext;
			finish.IsEnabled = canFinish;
		}
		Button AddButton(string caption, RoutedEventHandler click) {
			Button button = new Button { Content = caption, MinWidth = 75, Margin = new Thickness(4, 8, 4, 8) };
			button.Click += click;
			buttons.Children.Add(button);
			return button;
		}
		void Raise(EventHandler handler) {
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
