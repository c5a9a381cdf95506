/*
 * Creates a striped brush from a repeating linear gradient and lets a caller change the stripe
 * thickness on that brush later. ApplyHatchThickness depends on the four-stop layout that
 * CreateHatchBrush builds: the first two stops are opaque and the last two are transparent.
 */
using System;
using System.Windows.Media;
using DevExpress.Xpf.Printing.Native;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public static class BrushHelper
    {
        public static Brush CreateHatchBrush(Orientation orientation, double hatchStep, double hatchThickness, Color hatchColor)
        {
            // The thickness must fit inside one step so that the stop offset computed below stays
            // between 0 and 1.
            if(hatchThickness > hatchStep)
                throw new ArgumentException();
            // Absolute mapping combined with Repeat makes the gradient tile every hatchStep units.
            // A horizontal orientation repeats along the Y axis, so the stripes lie horizontally.
            var hatchBrush = new LinearGradientBrush
            {
                MappingMode = BrushMappingMode.Absolute,
                SpreadMethod = GradientSpreadMethod.Repeat,
                StartPoint = new Point(0, 0),
                EndPoint = orientation == Orientation.Horizontal ? new Point(0, hatchStep) : new Point(hatchStep, 0)
            };
            hatchBrush.GradientStops.Add(new GradientStop() { Color = hatchColor });
            // Two stops at the same offset give a hard edge. With step 8 and thickness 2 the
            // offset is 0.25, so the first quarter of each 8-unit period is hatchColor and the
            // rest is transparent.
            double offset = hatchThickness / hatchStep;
            hatchBrush.GradientStops.Add(new GradientStop() { Color = hatchColor, Offset = offset });
            hatchBrush.GradientStops.Add(new GradientStop() { Color = Colors.Transparent, Offset = offset });
            hatchBrush.GradientStops.Add(new GradientStop() { Color = Colors.Transparent, Offset = 1 });
            return hatchBrush;
        }
        public static void ApplyHatchThickness(Brush brush, double hatchStep, double newThickness)
        {
            // The brush must come from CreateHatchBrush: any other brush fails the cast, and the
            // stops at index 1 and 2 must be the shared edge.
            var stops = ((LinearGradientBrush)brush).GradientStops;
            var newOffset = newThickness / hatchStep;
            GradientStop opaqueStopEnd = stops[1];
            opaqueStopEnd.Offset = newOffset;
            GradientStop transparentStopStart = stops[2];
            transparentStopStart.Offset = newOffset;
        }
    }
}
