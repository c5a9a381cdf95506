/*
 * Static length conversions: a pixels-per-unit ratio from two widths, and device-independent
 * pixels at 96 per inch to centimetres or inches.
 */
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Native {
	public static class ConvertHelper {
		public static double PixelsPerMeasureUnit(Size workspaceSize, Size workspaceSizeInPixels) {
			// A zero workspace width returns 0 instead of dividing by zero.
			return workspaceSize.Width == 0 ? 0 : workspaceSizeInPixels.Width / workspaceSize.Width;
		}
		public static double DeviceIndependentPixelToCm(double length) {
			return length * 2.54 / 96;
		}
		public static double DeviceIndependentPixelToInch(double length) {
			return length / 96;
		}
	}
}
