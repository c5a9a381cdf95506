using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Moves the selected controls.
	/// </summary>
	public interface IMoveService {
		event EventHandler<BoundsChangedEventArgs> Moving;
		event EventHandler MoveCompleted;
		void StartMoving(IEnumerable<FrameworkElement> controls);
		/// <summary>
		/// The offset is measured from where the move started, in page-content units.
		/// </summary>
		void Move(Vector offset);
		void EndMoving();
	}
}
