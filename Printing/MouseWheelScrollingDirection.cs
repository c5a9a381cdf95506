/*
 * The way the mouse wheel scrolls: not at all, up or down.
 */
namespace DevExpress.Xpf.Printing {
	public enum MouseWheelScrollingDirection {
		None,
		Up,
		Down,
	}
}
