using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The designer's input controller: the base passes the page view's preview mouse input to
	/// Model, the designer's view model, whose hit-test handler takes it. The keys pressed while the
	/// page view itself has the focus run the designer's commands: the arrows move the selected
	/// controls, Shift with an arrow resizes them, and Delete deletes them.
	/// </summary>
	public class DesignerPreviewInputController : InputController {
		/// <summary>
		/// The command of a key, and the one of the key with Shift.
		/// </summary>
		static readonly Dictionary<Key, ReportDesignerCommand[]> keyCommands = new Dictionary<Key, ReportDesignerCommand[]> {
			{ Key.Left, new[] { ReportDesignerCommand.MoveLeft, ReportDesignerCommand.SizeLeft } },
			{ Key.Right, new[] { ReportDesignerCommand.MoveRight, ReportDesignerCommand.SizeRight } },
			{ Key.Up, new[] { ReportDesignerCommand.MoveUp, ReportDesignerCommand.SizeUp } },
			{ Key.Down, new[] { ReportDesignerCommand.MoveDown, ReportDesignerCommand.SizeDown } },
			{ Key.Delete, new[] { ReportDesignerCommand.Delete, ReportDesignerCommand.Delete } },
		};

		public override void HandleKeyDown(KeyEventArgs e, FrameworkElement source) {
			ReportDesignerCommand[] commands;
			// Keys typed into an element inside the page, such as the text editor, stay its own.
			if(e.OriginalSource != source || !keyCommands.TryGetValue(e.Key, out commands))
				return;
			ICommand command = ((ReportDesignerViewModel)Model).CommandContainer[commands[(Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? 1 : 0]];
			if(!command.CanExecute(null))
				return;
			command.Execute(null);
			e.Handled = true;
		}
	}
}
