/*
 * Decorates page content by placing the provider's drawing container into the page Canvas at the
 * canvas's size, with a z-index of 100. Content that is not a Canvas is ignored, and a container
 * already in that canvas is left as it is, so repeated calls do not add it again.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Services;

namespace DevExpress.Xpf.ReportDesigner.Services.Native
{
	public class DrawingContainerIntruder : IPageContentDecorator
	{
		readonly DrawingContainerProvider drawingContainerProvider;

		public DrawingContainerIntruder(DrawingContainerProvider drawingContainerProvider)
		{
			this.drawingContainerProvider = drawingContainerProvider;
		}

		#region IPageContentDecorator
		public void Decorate(FrameworkElement pageContent)
		{
			Canvas documentCanvas = pageContent as Canvas;

			if (documentCanvas == null)
				return;

			Panel workspaceContainer = drawingContainerProvider.DrawingContainer;
			if (!documentCanvas.Children.Contains(workspaceContainer))
			{
				workspaceContainer.Width = documentCanvas.Width;
				workspaceContainer.Height = documentCanvas.Height;
				// The container is detached from any previous parent first, because a WPF Panel
				// throws when asked to add an element that already has a parent.
				workspaceContainer.RemoveFromVisualTree();
				Canvas.SetZIndex(workspaceContainer, 100); 
				documentCanvas.Children.Add(workspaceContainer);
			}
		}
		#endregion
	}
}
