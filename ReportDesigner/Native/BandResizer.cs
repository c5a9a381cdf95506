using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Services;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// The strip on a band edge: pressing, dragging and releasing it resize the band through the
	/// band resize service. Drag steps are in page units, because the strip lies in the zoomed page.
	/// </summary>
	public class BandResizer : Border {
		readonly IBandResizeService bandResizeService;
		readonly ICursorService cursorService;
		readonly Side side;
		bool isResizing;
		double lastY;

		public BandResizer(IBandResizeService bandResizeService, ICursorService cursorService, NameDetailPathPair bandInfo, Side side) {
			Guard.ArgumentNotNull(bandResizeService, "bandResizeService");
			Guard.ArgumentNotNull(cursorService, "cursorService");
			this.bandResizeService = bandResizeService;
			this.cursorService = cursorService;
			this.side = side;
			BandInfo = bandInfo;
			Background = Brushes.Transparent;
		}
		public NameDetailPathPair BandInfo { get; private set; }
		public double MinHeightChange { get; set; }
		public bool UseDottedBrush {
			set { Background = value ? BrushHelper.CreateHatchBrush(Orientation.Vertical, 4d, 2d, Colors.Gray) : Brushes.Transparent; }
		}
		protected override void OnMouseEnter(MouseEventArgs e) {
			base.OnMouseEnter(e);
			cursorService.SetCursor(this, Cursors.SizeNS);
		}
		protected override void OnMouseLeave(MouseEventArgs e) {
			base.OnMouseLeave(e);
			if(!isResizing)
				cursorService.SetCursor(this, Cursors.Arrow);
		}
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			if(!CaptureMouse())
				return;
			isResizing = true;
			lastY = e.GetPosition(this).Y;
			bandResizeService.StartResizing(this);
			e.Handled = true;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(!isResizing)
				return;
			double y = e.GetPosition(this).Y;
			bandResizeService.Resize(this, y - lastY);
			lastY = y;
		}
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonUp(e);
			if(isResizing) {
				ReleaseMouseCapture();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Ends the resize on release and also when the capture is lost otherwise.
		/// </summary>
		protected override void OnLostMouseCapture(MouseEventArgs e) {
			base.OnLostMouseCapture(e);
			if(!isResizing)
				return;
			isResizing = false;
			bandResizeService.EndResizing(this, side);
		}
	}
}
