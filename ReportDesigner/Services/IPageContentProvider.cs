using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Gives the current page content and tells when it has been replaced.
	/// </summary>
	public interface IPageContentProvider {
		FrameworkElement PageContent { get; }
		event EventHandler PageContentChanged;
		void RaisePageContentChanged();
	}
}
