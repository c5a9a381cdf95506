/*
 * Names the four sides of a rectangle, clockwise from the left.
 */
namespace DevExpress.Xpf.ReportDesigner.Native {
	public enum Side {
		Left,
		Top,
		Right,
		Bottom
	}
}
