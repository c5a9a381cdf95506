/*
 * Draws, moves and removes rectangular outlines over a shared drawing panel, each keyed by a
 * string id. Draw and Change do their work through OnLoadedScheduler against the panel. Each one
 * maps the caller's point from the relativeTo element into panel coordinates and rounds it. Erase
 * acts at once. The activeCaptures map is the only record of live outlines, so an id entered by a
 * deferred Draw becomes visible to Change and Erase only after that callback has run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class CapturePaintService : ICapturePaintService {
		readonly DrawingContainerProvider drawingContainerProvider;
		readonly IZoomFactorProvider zoomFactorProvider;
		readonly Dictionary<string, FrameworkElement> activeCaptures = new Dictionary<string, FrameworkElement>();
		public CapturePaintService(DrawingContainerProvider drawingContainerProvider, IZoomFactorProvider zoomFactorProvider) {
			Guard.ArgumentNotNull(drawingContainerProvider, "drawingContainerProvider");
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			this.drawingContainerProvider = drawingContainerProvider;
			this.zoomFactorProvider = zoomFactorProvider;
		}
		public void Draw(string id, Point startPos, UIElement relativeTo, Size size) {
			// A repeated Draw for a live id keeps the existing outline and ignores the new
			// position and size.
			if(activeCaptures.ContainsKey(id))
				return;
			Panel drawingContainer = drawingContainerProvider.DrawingContainer;
			new OnLoadedScheduler().Schedule(() => {
				FrameworkElement outline = CreateOutlineVisual(size.Width, size.Height);
				// Rounding snaps the translated point to whole units, for example (10.6, 3.2)
				// becomes (11, 3).
				Point targetPos = relativeTo.TranslatePoint(startPos, drawingContainer);
				outline.RenderTransform = new TranslateTransform() { X = Math.Round(targetPos.X), Y = Math.Round(targetPos.Y) };
				drawingContainer.Children.Add(outline);
				// The id is registered only after the visual is added, so a Change or Erase before
				// this callback runs finds nothing.
				activeCaptures.Add(id, outline);
			}, drawingContainer);
		}
		public void Change(string id, Point newPos, UIElement relativeTo, Size newSize) {
			FrameworkElement outline = null;
			Panel drawingContainer = drawingContainerProvider.DrawingContainer;
			// Unknown ids are ignored.
			if(activeCaptures.TryGetValue(id, out outline))
				new OnLoadedScheduler().Schedule(() => {
					Point targetPos = relativeTo.TranslatePoint(newPos, drawingContainer);
					outline.RenderTransform = new TranslateTransform() { X = Math.Round(targetPos.X), Y = Math.Round(targetPos.Y) };
					outline.Width = newSize.Width;
					outline.Height = newSize.Height;
				}, drawingContainer);
		}
		public void Erase(string id) {
			FrameworkElement outline = null;
			if(activeCaptures.TryGetValue(id, out outline)) {
				// The outline is detached from the visual tree before its id is forgotten.
				outline.RemoveFromVisualTree();
				activeCaptures.Remove(id);
			}
		}
		/// <summary>
		/// Returns a black Border that ignores hit testing, so mouse input reaches the elements
		/// beneath it. Its border thickness is 1 / ZoomFactor: a factor of 2 gives 0.5, and 0.5
		/// gives 2.
		/// </summary>
		private FrameworkElement CreateOutlineVisual(double width, double height) {
			return new Border() {
				BorderThickness = new Thickness(1 / zoomFactorProvider.ZoomFactor),
				BorderBrush = new SolidColorBrush(Colors.Black),
				Width = width,
				Height = height,
				IsHitTestVisible = false
			};
		}
	}
}
