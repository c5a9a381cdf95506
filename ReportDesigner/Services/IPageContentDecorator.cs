using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Adds design-time visuals to newly loaded page content.
	/// </summary>
	public interface IPageContentDecorator {
		void Decorate(FrameworkElement pageContent);
	}
}
