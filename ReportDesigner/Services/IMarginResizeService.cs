using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Turns drags of the page margin resizers into page margin changes.
	/// </summary>
	public interface IMarginResizeService {
		void ResizeMargin(Side side, double change);
	}
}
