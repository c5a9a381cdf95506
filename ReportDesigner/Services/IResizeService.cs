using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Resizes the selected controls.
	/// </summary>
	public interface IResizeService {
		event EventHandler<BoundsChangedEventArgs> Resizing;
		event EventHandler ResizeCompleted;
		/// <summary>
		/// The direction tells which edges follow the mouse: X -1 the left edge, 1 the right one, 0 neither;
		/// Y likewise for the top and bottom edges.
		/// </summary>
		void StartResizing(IEnumerable<FrameworkElement> controls, Vector direction);
		void Resize(Vector offset);
		void EndResizing();
	}
}
