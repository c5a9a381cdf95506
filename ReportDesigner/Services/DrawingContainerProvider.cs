/*
 * Holds the WPF panel that outline visuals are added to; it is set once at construction.
 */
using System.Windows.Controls;

namespace DevExpress.Xpf.ReportDesigner.Services {
	
	public class DrawingContainerProvider {
		public Panel DrawingContainer { get; private set; }
		public DrawingContainerProvider(Panel drawingContainer) {
			DrawingContainer = drawingContainer;
		}
	}
}
