/*
 * Names the three mouse buttons: left, middle and right.
 */
namespace DevExpress.Xpf.Printing {
	public enum MouseButton {
		Left,
		Middle,
		Right,
	}
}
