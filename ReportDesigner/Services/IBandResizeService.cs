using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Keeps the band resizers of the page and turns their drags into band height changes.
	/// </summary>
	public interface IBandResizeService {
		event EventHandler<ValueChangedEventArgs<double>> Resizing;
		event EventHandler<ValueChangedEventArgs<double>> ResizeCompleted;
		void StartResizing(BandResizer bandResizer);
		void Resize(BandResizer bandResizer, double verticalChange);
		void EndResizing(BandResizer bandResizer, Side side);
		void ClearBandResizers();
		void AddBandResizer(BandResizer bandResizer);
	}
}
