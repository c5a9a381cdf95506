// Stand-in for the outside drawing library's namespace: the corner positions the smart tag and its
// editors popup are anchored to.
namespace DevExpress.Xpf.Drawing {
	public enum ContentAlignment {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
