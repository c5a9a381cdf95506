using System;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services {
	public class PageVisualSizeChangedEventArgs : EventArgs {
		public PageVisualSizeChangedEventArgs(Size size) {
			Size = size;
		}
		public Size Size { get; private set; }
	}
}
