using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Gives the visible area of the page view and tells when it moves, resizes or zooms.
	/// </summary>
	public interface IVisiblePageAreaProvider {
		Size AvailableSize { get; }
		Point Location { get; }
		event EventHandler LocationChanged;
		event EventHandler SizeChanged;
		event EventHandler ZoomChanged;
	}
}
