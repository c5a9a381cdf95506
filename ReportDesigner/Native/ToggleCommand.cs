using System;
using System.ComponentModel;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// A command with an on/off state, such as a font style button. IsToggled is set by the owner
	/// and raises PropertyChanged; executing the command does not change it.
	/// </summary>
	public class ToggleCommand<T> : DelegateCommand<T>, INotifyPropertyChanged {
		bool isToggled;

		public ToggleCommand(Action<T> execute, Func<T, bool> canExecute)
			: base(execute, canExecute) {
		}

		public bool IsToggled {
			get { return isToggled; }
			set {
				if(isToggled == value)
					return;
				isToggled = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("IsToggled"));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
