// Stand-in for the outside utility library's DevExpress.Utils.Internal namespace: the rectangle helper.
using System.Windows;

namespace DevExpress.Utils.Internal {
	public static class RectHelper {
		public static Size Size(Rect rect) {
			return rect.Size;
		}
	}
}
