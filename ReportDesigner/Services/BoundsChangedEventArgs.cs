using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Carries the new bounds of the controls being moved or resized.
	/// </summary>
	public class BoundsChangedEventArgs : EventArgs {
		public BoundsChangedEventArgs(IDictionary<FrameworkElement, Rect> newBounds) {
			NewBounds = newBounds;
		}
		public IDictionary<FrameworkElement, Rect> NewBounds { get; private set; }
	}
}
