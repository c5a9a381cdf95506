using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Shows a band's guide mark on the vertical ruler.
	/// </summary>
	public interface IGuideMarkService {
		void DrawGuideMark(NameDetailPathPair bandInfo, double guideMarkPosition);
		void HideGuideMark(NameDetailPathPair bandInfo);
	}
}
