/*
 * Maps a zoom value to a track bar position and back using two linear pieces. MiddleValue lands on
 * a center point, and the ranges below and above it are each stretched or squeezed to fill one
 * half. The fields only hold intermediate results for the current call. Minimum, Maximum and
 * MiddleValue must be set before the converter is used.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public class ZoomTrackBarValueConverter : IValueConverter
    {
        double centerValue;
        double trackBarValue;
        double result;
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public double MiddleValue { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Take Minimum 10, Maximum 500 and MiddleValue 100. Then centerValue is round(490 / 2)
            // = 245, so Convert(10) gives 10, Convert(100) gives 245 and Convert(500) gives 500.
            centerValue = Math.Round((Maximum - Minimum) / 2);
            // The bound value must be a boxed double; any other type throws on the unboxing cast.
            trackBarValue = (double)value;
            return trackBarValue <= MiddleValue ?
                (trackBarValue - Minimum) * (centerValue - Minimum) / (MiddleValue - Minimum) + Minimum :
                (trackBarValue - MiddleValue) / (Maximum - MiddleValue) * (Maximum - centerValue) + centerValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
                centerValue = Math.Round((Maximum - Minimum) / 2);
                trackBarValue = (double)value;
                // This inverts Convert but splits at centerValue instead of MiddleValue. With
                // those numbers, 300 maps to 100 + 55 / 255 * 400, which is about 186.3 and rounds
                // to 186 before snapping.
                result = trackBarValue <= centerValue ?
                    Math.Round(Minimum + (trackBarValue - Minimum) / (centerValue - Minimum) * (MiddleValue - Minimum)) :
                    Math.Round(MiddleValue + (trackBarValue - centerValue) / (Maximum - centerValue) * (Maximum - MiddleValue));
                // The result snaps to a multiple of 10. With the same numbers, ConvertBack(245)
                // gives 100 and ConvertBack(300) gives 190.
                return Math.Round(result / 10) * 10;

        }
    }
}
