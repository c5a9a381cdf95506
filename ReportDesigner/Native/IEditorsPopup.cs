using System.Windows;
using ContentAlignment = DevExpress.Xpf.Drawing.ContentAlignment;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// A popup of editors shown beside a corner of its target, over the top-level visual.
	/// </summary>
	public interface IEditorsPopup {
		EditorsPopupViewModel Model { set; }
		bool IsOpened { get; }
		ContentAlignment TargetCornerPosition { set; }
		Thickness TargetMargins { set; }
		FrameworkElement Target { set; }
		UIElement FocusedElement { set; }
		UIElement TopLevelVisualElement { set; }
		void Show(Rect availableRect, double zoom);
		void MoveToTarget(Rect availableRect, double zoom);
		void Hide();
	}
}
