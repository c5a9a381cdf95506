using System;
using System.Windows.Input;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// A command that runs a delegate. CanExecuteChanged is raised only by RaiseCanExecuteChanged.
	/// </summary>
	public class DelegateCommand<T> : ICommand {
		readonly Action<T> execute;
		readonly Func<T, bool> canExecute;

		public DelegateCommand(Action<T> execute, Func<T, bool> canExecute) {
			this.execute = execute;
			this.canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) {
			// A parameter that is not a T throws InvalidCastException here, and a null parameter
			// throws too when T is a value type.
			return canExecute((T)parameter);
		}
		public void Execute(object parameter) {
			execute((T)parameter);
		}
		public void RaiseCanExecuteChanged() {
			if(CanExecuteChanged != null)
				CanExecuteChanged(this, EventArgs.Empty);
		}
	}
}
