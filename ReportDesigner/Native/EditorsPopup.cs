using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using ContentAlignment = DevExpress.Xpf.Drawing.ContentAlignment;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Shows the model's editors as tabs in a popup over the top-level visual, beside the target
	/// corner the smart tag is drawn at.
	/// </summary>
	public class EditorsPopup : IEditorsPopup {
		readonly Popup popup = new Popup { Placement = PlacementMode.Relative, StaysOpen = true };
		readonly TabControl tabControl = new TabControl { MinWidth = 200, MinHeight = 150 };
		EditorsPopupViewModel model;

		public EditorsPopup(EditorsPopupService editorsPopupService) {
			Guard.ArgumentNotNull(editorsPopupService, "editorsPopupService");
			editorsPopupService.CloseRequested += (s, e) => Hide();
			popup.Child = new Border { Child = tabControl, Background = SystemColors.ControlBrush, BorderBrush = SystemColors.ControlDarkBrush, BorderThickness = new Thickness(1) };
		}

		public EditorsPopupViewModel Model {
			set {
				model = value;
				tabControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Editors") { Source = model, Converter = new EditorsPopupTabItemConverter() });
			}
		}
		public bool IsOpened { get { return popup.IsOpen; } }
		public ContentAlignment TargetCornerPosition { get; set; }
		public Thickness TargetMargins { get; set; }
		public FrameworkElement Target { get; set; }
		public UIElement FocusedElement { get; set; }
		public UIElement TopLevelVisualElement { get; set; }

		public void Show(Rect availableRect, double zoom) {
			if(Target == null || TopLevelVisualElement == null)
				return;
			popup.PlacementTarget = TopLevelVisualElement;
			tabControl.SelectedIndex = 0;
			popup.IsOpen = true;
			MoveToTarget(availableRect, zoom);
		}

		/// <summary>
		/// Places the popup to the right of a right corner or to the left of a left corner, level
		/// with the corner's top or bottom. The corner is kept inside the available rect.
		/// </summary>
		public void MoveToTarget(Rect availableRect, double zoom) {
			if(!IsOpened || Target == null || TopLevelVisualElement == null)
				return;
			bool isLeft = TargetCornerPosition == ContentAlignment.TopLeft || TargetCornerPosition == ContentAlignment.BottomLeft;
			bool isBottom = TargetCornerPosition == ContentAlignment.BottomLeft || TargetCornerPosition == ContentAlignment.BottomRight;
			Point corner = Target.TranslatePoint(new Point(isLeft ? 0 : Target.ActualWidth, isBottom ? Target.ActualHeight : 0), TopLevelVisualElement);
			if(!availableRect.IsEmpty) {
				corner.X = Math.Min(Math.Max(corner.X, availableRect.Left), availableRect.Right);
				corner.Y = Math.Min(Math.Max(corner.Y, availableRect.Top), availableRect.Bottom);
			}
			popup.Child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			Size size = popup.Child.DesiredSize;
			popup.HorizontalOffset = isLeft ? corner.X - TargetMargins.Left - size.Width : corner.X + TargetMargins.Right;
			popup.VerticalOffset = isBottom ? corner.Y - size.Height : corner.Y;
		}

		/// <summary>
		/// The editors hear of the close before it happens; focus then returns to FocusedElement.
		/// </summary>
		public void Hide() {
			if(!IsOpened)
				return;
			if(model != null)
				model.RaiseEditorBeforeClose();
			popup.IsOpen = false;
			if(FocusedElement != null)
				FocusedElement.Focus();
		}
	}
}
