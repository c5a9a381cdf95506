using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Draws outlines, identified by id, over the page while a drag is in progress.
	/// </summary>
	public interface ICapturePaintService {
		void Draw(string id, Point startPos, UIElement relativeTo, Size size);
		void Change(string id, Point newPos, UIElement relativeTo, Size newSize);
		void Erase(string id);
	}
}
