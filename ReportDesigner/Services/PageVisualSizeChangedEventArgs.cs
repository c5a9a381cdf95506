/*
 * Event arguments whose constructor takes the page's size as a Size.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	public class PageVisualSizeChangedEventArgs : EventArgs {
		public PageVisualSizeChangedEventArgs(Size size) {
		}
	}
}
