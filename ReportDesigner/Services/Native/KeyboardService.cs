/*
 * Checks the element that holds keyboard focus against the tree of the provider's top-level
 * visual, and passes it on only if it lies inside that tree.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Tells which element of the designer has keyboard focus; null when the focus is elsewhere.
	/// </summary>
	public class KeyboardService : IKeyboardService {
		readonly ITopLevelVisualProvider topLevelVisualProvider;

		public KeyboardService(ITopLevelVisualProvider topLevelVisualProvider) {
			Guard.ArgumentNotNull(topLevelVisualProvider, "topLevelVisualProvider");
			this.topLevelVisualProvider = topLevelVisualProvider;
		}

		#region IKeyboardService Members
		public object FocusedElement {
			get {
				DependencyObject focusedElement = Keyboard.FocusedElement as DependencyObject;
				// The top-level visual is fetched on every read rather than cached. A focused
				// object that is not a DependencyObject also gives null.
				return focusedElement != null && LayoutHelper.IsChildElement(topLevelVisualProvider.GetTopLevelVisual(), focusedElement) ? focusedElement : null;
			}
		}
		#endregion
	}
}
