using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Gives the smart-tag editor creators that suit a report control.
	/// </summary>
	public interface IControlEditorCreatorFactory {
		IList<IReportControlEditorCreator> Create(FrameworkElement control);
	}
}
