/*
 * One-way binding converter that maps each TickType to a length: 4, 6 and 8 for the three line
 * ticks and 0 for the text tick. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public class TickTypeToSizeConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A null or non-TickType value throws InvalidCastException at this unboxing cast.
			TickType tickType = (TickType)value;
			switch(tickType) {
				case TickType.StandardTick:
					return 4d;
				case TickType.HalfMeasureUnitTick:
					return 6d;
				case TickType.MeasureUnitTick:
					return 8d;
				case TickType.MeasureUnitTextTick:
					return 0d;
				default:
					// A TickType value outside the four named members throws here rather than
					// falling back to a default.
					throw new MissingMemberException("missing tickType");
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
