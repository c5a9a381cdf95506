/*
 * Binding converter that builds one TabItem per named editor, using the name as the header, the
 * editor as the content and the converter parameter as the style. It returns null when the value
 * is not a sequence of NamedEditor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class EditorsPopupTabItemConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture) {
			var namedEditors = value as IEnumerable<EditorsPopupViewModel.NamedEditor>;
			// A parameter that is not a Style leaves tabItemStyle null, so the tabs get no
			// explicit style.
			var tabItemStyle = parameter as Style;
			if(namedEditors == null)
				return null;
			var tabItems = new ObservableCollection<TabItem>();
			foreach(var namedEditor in namedEditors) {
				tabItems.Add(new TabItem() {
					Content = namedEditor.Editor,
					Header = namedEditor.Name,
					Style = tabItemStyle
				});
			}
			return tabItems;
		}
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
