using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// In-place text editing of a label; while editing, formatting goes to the editor.
	/// </summary>
	public interface ITextEditService {
		bool IsEditing { get; }
		object GetPropertyValue(DependencyProperty property);
		void SetPropertyValue(DependencyProperty property, object value);
		void StartEditing(FrameworkElement control);
		/// <summary>
		/// Sends the new text and any changed font, colour or alignment when applyChanges is set,
		/// then removes the editor.
		/// </summary>
		void EndEditing(bool applyChanges);
	}
}
