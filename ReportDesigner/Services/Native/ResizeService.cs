/*
 * Resizes the controls the base drag service tracks: StartResizing records which edges the handle
 * drags, then Resize and EndResizing pass to the base class's Drag and End. GetNewBounds moves
 * only those edges and clamps them, and AcceptChange reports how far each edge moved.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Moves the dragged edges of controls by the mouse offset, keeping each control at least
	/// MinSize wide and high; on the end each resized control gets the distances its edges moved.
	/// </summary>
	public class ResizeService : DragServiceBase, IResizeService {
		const double MinSize = 1d;
		Vector direction;

		public ResizeService(ICapturePaintService capturePaintService, IPageContentProvider pageContentProvider, IChangeService changeService)
			: base(capturePaintService, pageContentProvider, changeService) {
		}

		#region IResizeService Members
		public event EventHandler<BoundsChangedEventArgs> Resizing;
		public event EventHandler ResizeCompleted;
		public void StartResizing(IEnumerable<FrameworkElement> controls, Vector direction) {
			// Set before Start, since GetNewBounds reads it for every drag step.
			this.direction = direction;
			Start(controls);
		}
		public void Resize(Vector offset) {
			Drag(offset);
		}
		public void EndResizing() {
			End();
		}
		#endregion

		protected override Rect GetNewBounds(Rect bounds, Vector offset) {
			double left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom;
			// A zero component leaves both edges of that axis in place. With direction (-1, 0),
			// left 10, right 50 and offset X 45, left becomes min(55, 49) = 49, a width of
			// MinSize.
			if(direction.X < 0)
				left = Math.Min(left + offset.X, right - MinSize);
			if(direction.X > 0)
				right = Math.Max(right + offset.X, left + MinSize);
			if(direction.Y < 0)
				top = Math.Min(top + offset.Y, bottom - MinSize);
			if(direction.Y > 0)
				bottom = Math.Max(bottom + offset.Y, top + MinSize);
			return new Rect(left, top, right - left, bottom - top);
		}
		protected override void AcceptChange(string controlName, Rect oldBounds, Rect newBounds) {
			// In that example the change sent is 39, 0, 0, 0.
			ChangeService.Resize(controlName, newBounds.Left - oldBounds.Left, newBounds.Top - oldBounds.Top, newBounds.Right - oldBounds.Right, newBounds.Bottom - oldBounds.Bottom);
		}
		protected override void OnBoundsChanging(BoundsChangedEventArgs e) {
			if(Resizing != null)
				Resizing(this, e);
		}
		protected override void OnCompleted() {
			if(ResizeCompleted != null)
				ResizeCompleted(this, EventArgs.Empty);
		}
	}
}
