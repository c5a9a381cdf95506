/*
 * The kinds of mouse click an input can be, or None.
 */
namespace DevExpress.Xpf.Printing {
    public enum MouseInputAction { 
        None,
        LeftClick,
        RightClick,
        MiddleClick,
        WheelClick
    }
}
