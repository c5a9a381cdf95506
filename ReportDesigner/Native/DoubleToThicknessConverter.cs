/*
 * One-way binding converter that turns a double into a Thickness with that value on every side.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class DoubleToThicknessConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture) {
			// The unboxing cast throws when value is not a boxed double, including null.
			return new Thickness((double)value);
		}
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
