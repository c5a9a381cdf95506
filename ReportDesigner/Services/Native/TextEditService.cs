using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Edits a label's text in place: a text box over the label, in the drawing container, with the
	/// label's text, font, colours and alignment. While editing, these properties are read and
	/// written on the text box; ending the edit sends what differs from the label and commits it,
	/// or, when the report is left, removes the editor without sending anything.
	/// Labels, the controls whose text can be edited, are TextBlocks (see DesignProperties).
	/// </summary>
	public class TextEditService : ITextEditService {
		readonly IPageContentProvider pageContentProvider;
		readonly DrawingContainerProvider drawingContainerProvider;
		readonly IChangeService changeService;
		TextBox editor;
		TextBlock label;

		public TextEditService(IPageContentProvider pageContentProvider, DrawingContainerProvider drawingContainerProvider, IChangeService changeService) {
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(drawingContainerProvider, "drawingContainerProvider");
			Guard.ArgumentNotNull(changeService, "changeService");
			this.pageContentProvider = pageContentProvider;
			this.drawingContainerProvider = drawingContainerProvider;
			this.changeService = changeService;
		}

		#region ITextEditService Members
		public bool IsEditing {
			get { return editor != null; }
		}
		public object GetPropertyValue(DependencyProperty property) {
			return editor.GetValue(property);
		}
		public void SetPropertyValue(DependencyProperty property, object value) {
			editor.SetValue(property, value);
		}
		public void StartEditing(FrameworkElement control) {
			EndEditing(true);
			label = (TextBlock)control;
			editor = new TextBox {
				Text = label.Text,
				Width = label.ActualWidth,
				Height = label.ActualHeight,
				FontFamily = label.FontFamily,
				FontSize = label.FontSize,
				FontWeight = label.FontWeight,
				FontStyle = label.FontStyle,
				TextDecorations = label.TextDecorations,
				TextAlignment = label.TextAlignment,
				TextWrapping = label.TextWrapping,
				Background = new SolidColorBrush(label.GetBackColor()),
				Foreground = new SolidColorBrush(label.GetForeColor()),
				Padding = label.Padding,
				BorderThickness = new Thickness(),
				AcceptsReturn = true
			};
			Point location = label.TranslatePoint(new Point(), pageContentProvider.PageContent);
			Canvas.SetLeft(editor, location.X);
			Canvas.SetTop(editor, location.Y);
			// The label is hidden so that its text does not show through a transparent editor.
			label.Visibility = Visibility.Hidden;
			drawingContainerProvider.DrawingContainer.Children.Add(editor);
			editor.Loaded += (s, e) => {
				((TextBox)s).Focus();
				((TextBox)s).SelectAll();
			};
		}
		public void EndEditing(bool applyChanges) {
			if(editor == null)
				return;
			if(applyChanges)
				ApplyChanges();
			drawingContainerProvider.DrawingContainer.Children.Remove(editor);
			label.Visibility = Visibility.Visible;
			editor = null;
			label = null;
		}
		#endregion

		/// <summary>
		/// Sends what differs from the label and commits it.
		/// </summary>
		void ApplyChanges() {
			string name = label.GetDesignName();
			if(editor.Text != label.Text)
				changeService.ChangeText(name, editor.Text);
			if(editor.FontFamily.Source != label.GetFontFamilyName())
				changeService.ChangeFontFamily(name, editor.FontFamily.Source);
			if(editor.FontSize != label.GetFontSize())
				changeService.ChangeFontSize(name, Convert.ToInt32(editor.FontSize));
			int fontStyle = ReportDesignerCommandContainer.GetFontStyle(editor.FontWeight, editor.FontStyle, editor.TextDecorations);
			if(fontStyle != ReportDesignerCommandContainer.GetFontStyle(label.FontWeight, label.FontStyle, label.TextDecorations))
				changeService.ChangeFontStyle(name, fontStyle);
			if(editor.TextAlignment != label.TextAlignment)
				changeService.ChangeTextAlignment(name, editor.TextAlignment);
			Color backColor = ((SolidColorBrush)editor.Background).Color;
			if(backColor != label.GetBackColor())
				changeService.ChangeBackColor(name, backColor);
			Color foreColor = ((SolidColorBrush)editor.Foreground).Color;
			if(foreColor != label.GetForeColor())
				changeService.ChangeForeColor(name, foreColor);
			changeService.CommitChanges();
		}
	}
}
