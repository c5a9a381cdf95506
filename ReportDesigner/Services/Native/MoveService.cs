/*
 * Moves the controls the base drag service tracks: each drag offset shifts their bounds as a
 * whole, and the accepted change is how far the top-left corner moved. StartMoving, Move and
 * EndMoving pass straight to the base class's Start, Drag and End, and the overrides raise Moving
 * and MoveCompleted.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Moves controls by the mouse offset; on the end each moved control gets a move by that offset.
	/// </summary>
	public class MoveService : DragServiceBase, IMoveService {
		public MoveService(ICapturePaintService capturePaintService, IPageContentProvider pageContentProvider, IChangeService changeService)
			: base(capturePaintService, pageContentProvider, changeService) {
		}

		#region IMoveService Members
		public event EventHandler<BoundsChangedEventArgs> Moving;
		public event EventHandler MoveCompleted;
		public void StartMoving(IEnumerable<FrameworkElement> controls) {
			Start(controls);
		}
		public void Move(Vector offset) {
			Drag(offset);
		}
		public void EndMoving() {
			End();
		}
		#endregion

		protected override Rect GetNewBounds(Rect bounds, Vector offset) {
			return Rect.Offset(bounds, offset);
		}
		protected override void AcceptChange(string controlName, Rect oldBounds, Rect newBounds) {
			// Bounds at (10, 20) dragged by (5, -3) end at (15, 17), so the move sent is 5 and -3.
			ChangeService.Move(controlName, newBounds.X - oldBounds.X, newBounds.Y - oldBounds.Y);
		}
		protected override void OnBoundsChanging(BoundsChangedEventArgs e) {
			if(Moving != null)
				Moving(this, e);
		}
		protected override void OnCompleted() {
			if(MoveCompleted != null)
				MoveCompleted(this, EventArgs.Empty);
		}
	}
}
