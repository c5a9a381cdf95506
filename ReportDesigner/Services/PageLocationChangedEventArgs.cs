/*
 * Event arguments whose constructor takes the page's location as a point.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	public class PageLocationChangedEventArgs : EventArgs {
		public PageLocationChangedEventArgs(Point location) {
		}
	}
}
