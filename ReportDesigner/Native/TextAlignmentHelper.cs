/*
 * Converts between WPF TextAlignment and HorizontalAlignment in both directions. Justify is paired
 * with Stretch and the other three values map by name, so converting one way and back returns the
 * starting value.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public class TextAlignmentHelper
    {
        public static HorizontalAlignment MapTextAlignmentToHorizontalAlignment(TextAlignment textAlignment) {
            switch (textAlignment) {
                case TextAlignment.Left:
                    return HorizontalAlignment.Left;
                case TextAlignment.Center:
                    return HorizontalAlignment.Center;
                case TextAlignment.Right:
                    return HorizontalAlignment.Right;
                // Justify is the one text alignment that fills the whole width, so it maps to
                // Stretch.
                case TextAlignment.Justify:
                    return HorizontalAlignment.Stretch;
                // Any value outside the four defined members, such as an integer cast to the enum,
                // throws.
                default:
                    throw new ArgumentException("textAlignment");
            }
        }
        public static TextAlignment MapHorizontalAlignmentToTextAlignment(HorizontalAlignment horzAlignment) {
            switch (horzAlignment) {
                // Stretch goes back to Justify, keeping the round trip with the mapping above.
                case HorizontalAlignment.Stretch:
                    return TextAlignment.Justify;
                case HorizontalAlignment.Left:
                    return TextAlignment.Left;
                case HorizontalAlignment.Center:
                    return TextAlignment.Center;
                case HorizontalAlignment.Right:
                    return TextAlignment.Right;
                default:
                    throw new ArgumentException("horzAlignment");
            }
        }
    }
}
