/*
 * One-way converter that picks a Visibility from the TickType, with the converter parameter naming
 * the element. "Line" shows the three line ticks and collapses the text tick, and "TextBlock" does
 * the reverse, so each tick shows exactly one of the two elements.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class TickTypeToVisibilityConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			string par = parameter as string;
			// A null, empty or non-string parameter returns null before the value is read.
			if(string.IsNullOrEmpty(par))
				return null;
			TickType tickType = (TickType)value;
			if(string.Equals(par, "Line")) {
				switch(tickType) {
					case TickType.StandardTick:
					case TickType.HalfMeasureUnitTick:
					case TickType.MeasureUnitTick:
						return Visibility.Visible;
					case TickType.MeasureUnitTextTick:
						return Visibility.Collapsed;
					default:
						throw new MissingMemberException("missing tickType");
				}
			} 
			if(string.Equals(par, "TextBlock")) {
				switch(tickType) {
					case TickType.StandardTick:
					case TickType.HalfMeasureUnitTick:
					case TickType.MeasureUnitTick:
						return Visibility.Collapsed;
					case TickType.MeasureUnitTextTick:
						return Visibility.Visible;
					default:
						throw new MissingMemberException("missing tickType");
				}
			}
			// Any other non-empty parameter, including a different casing, throws, because
			// string.Equals here compares ordinally.
			throw new ArgumentException("Invalid converter's parameter");
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
