using System;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Gives the zoom as a factor (1 = actual size).
	/// </summary>
	public interface IZoomFactorProvider {
		double ZoomFactor { get; }
		event EventHandler ZoomFactorChanged;
	}
}
