/*
 * Puts two full-page rectangles, filled with hatch brushes and invisible to hit tests, at the
 * front of the page canvas's children, so they draw beneath the bands. The brushes are kept so
 * that a zoom change only resets their line thickness instead of rebuilding the rectangles.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Lays a grid of one-screen-pixel lines under the page's bands: a horizontal and a vertical
	/// hatch, GridStep page units apart.
	/// </summary>
	public class SnapGridPainterService : IPageContentDecorator {
		const double GridStep = 12d;
		readonly IZoomFactorProvider zoomFactorProvider;
		/// <summary>
		/// Only the brushes of the latest Decorate follow the zoom.
		/// </summary>
		Brush[] gridBrushes = new Brush[0];

		public SnapGridPainterService(IZoomFactorProvider zoomFactorProvider) {
			Guard.ArgumentNotNull(zoomFactorProvider, "zoomFactorProvider");
			this.zoomFactorProvider = zoomFactorProvider;
			zoomFactorProvider.ZoomFactorChanged += (o, e) => {
				foreach(Brush brush in gridBrushes)
					BrushHelper.ApplyHatchThickness(brush, GridStep, LineThickness);
			};
		}
		/// <summary>
		/// One screen pixel in page units: at zoom 0.5 the lines are 2 units thick.
		/// </summary>
		double LineThickness {
			get { return 1d / zoomFactorProvider.ZoomFactor; }
		}

		#region IPageContentDecorator Members
		public void Decorate(FrameworkElement pageContent) {
			Canvas rootElement = pageContent as Canvas;
			if(rootElement == null)
				return;
			Color gridColor = Color.FromArgb(0x60, 0xA0, 0xA0, 0xA0);
			gridBrushes = new Brush[] {
				BrushHelper.CreateHatchBrush(Orientation.Horizontal, GridStep, LineThickness, gridColor),
				BrushHelper.CreateHatchBrush(Orientation.Vertical, GridStep, LineThickness, gridColor)
			};
			// Inserting at index 0 puts both behind every existing child; the vertical hatch,
			// inserted last, ends up first.
			foreach(Brush brush in gridBrushes)
				rootElement.Children.Insert(0, new Rectangle { Width = rootElement.ActualWidth, Height = rootElement.ActualHeight, Fill = brush, IsHitTestVisible = false });
		}
		#endregion
	}
}
