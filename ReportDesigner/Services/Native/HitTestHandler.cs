using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Turns the left mouse button on the page into designer actions. A click selects the element
	/// under the cursor (with Ctrl it is added or removed; an empty spot clears the selection).
	/// Pressing on a selected control and dragging moves the selected controls; dragging a handle of
	/// a selection frame resizes them. A double click on a label starts text editing, and a click
	/// anywhere else ends it. A press on an empty spot is left to the view, which drags the page.
	/// </summary>
	public class HitTestHandler : IHitTestHandler {
		enum DragMode {
			None,
			Move,
			Resize
		}

		readonly ISelectionService selectionService;
		readonly IFindControlService findControlService;
		readonly IPageContentProvider pageContentProvider;
		readonly IMoveService moveService;
		readonly IResizeService resizeService;
		readonly ITextEditService textEditService;
		DragMode dragMode;
		bool isMoving;
		Point startPoint;
		FrameworkElement editedControl;

		/// <summary>
		/// The selection painter is taken only so that it exists, and draws, from the first click on.
		/// </summary>
		public HitTestHandler(ISelectionService selectionService, ISelectionPainter selectionPainter, IFindControlService findControlService,
			IPageContentProvider pageContentProvider, IMoveService moveService, IResizeService resizeService, ITextEditService textEditService) {
			Guard.ArgumentNotNull(selectionService, "selectionService");
			Guard.ArgumentNotNull(selectionPainter, "selectionPainter");
			Guard.ArgumentNotNull(findControlService, "findControlService");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(moveService, "moveService");
			Guard.ArgumentNotNull(resizeService, "resizeService");
			Guard.ArgumentNotNull(textEditService, "textEditService");
			this.selectionService = selectionService;
			this.findControlService = findControlService;
			this.pageContentProvider = pageContentProvider;
			this.moveService = moveService;
			this.resizeService = resizeService;
			this.textEditService = textEditService;
		}

		#region IHitTestHandler Members
		public void HandleMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source) {
			FrameworkElement pageContent = pageContentProvider.PageContent;
			// A press on the smart tag belongs to the tag, and one on a band or margin resizer (a strip
			// the decorators put on the page) to the resizer. While an edit is sent, the page is not
			// hit-test visible and takes no press.
			FrameworkElement original = e.OriginalSource as FrameworkElement;
			if(pageContent == null || !pageContent.IsHitTestVisible || e.OriginalSource is SmartTagControl
				|| original != null && original.Parent == pageContent && !original.GetBrickOwnerType().HasValue)
				return;
			Point point = e.GetPosition(pageContent);
			ResizeHandle handle = e.OriginalSource as ResizeHandle;
			HotArea hotArea = findControlService.HitTest(point);
			FrameworkElement element = hotArea != null ? hotArea.Element : null;
			if(textEditService.IsEditing) {
				// A click on the edited label belongs to the editor.
				if(handle == null && element == editedControl)
					return;
				textEditService.EndEditing(true);
			}
			if(handle == null && element == null) {
				selectionService.SetSelectedControls(new NameDetailPathPair[0]);
				return;
			}
			// Handled, so that the view does not drag the page; the view takes the keyboard focus
			// for the designer's keys.
			e.Handled = true;
			if(source != null)
				source.Focus();
			if(handle != null) {
				StartDrag(DragMode.Resize, point, source);
				resizeService.StartResizing(GetSelectedControls(), handle.Direction);
				return;
			}
			NameDetailPathPair elementInfo = new NameDetailPathPair(element.GetDesignName(), element.GetDetailPath());
			List<NameDetailPathPair> selection = selectionService.GetSelectedControls().ToList();
			if((Keyboard.Modifiers & ModifierKeys.Control) != 0) {
				if(!selection.Remove(elementInfo))
					selection.Add(elementInfo);
				selectionService.SetSelectedControls(selection);
				return;
			}
			if(!selection.Contains(elementInfo))
				selectionService.SetSelectedControls(new[] { elementInfo });
			if(e.ClickCount == 2 && element.GetTextEditMode() != TextEditMode.Unavailable) {
				editedControl = element;
				textEditService.StartEditing(element);
				return;
			}
			if(element.GetBrickOwnerType().IsControl())
				StartDrag(DragMode.Move, point, source);
		}
		public void HandleMouseMove(MouseEventArgs e, FrameworkElement source) {
			if(dragMode == DragMode.None)
				return;
			Vector offset = e.GetPosition(pageContentProvider.PageContent) - startPoint;
			if(dragMode == DragMode.Resize) {
				resizeService.Resize(offset);
				return;
			}
			// A press without a real drag stays a click.
			if(!isMoving) {
				if(Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
					return;
				isMoving = true;
				moveService.StartMoving(GetSelectedControls());
			}
			moveService.Move(offset);
		}
		public void HandleMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source) {
			if(dragMode == DragMode.Resize)
				resizeService.EndResizing();
			if(isMoving)
				moveService.EndMoving();
			if(dragMode != DragMode.None && source != null)
				source.ReleaseMouseCapture();
			dragMode = DragMode.None;
			isMoving = false;
		}
		#endregion

		void StartDrag(DragMode mode, Point point, FrameworkElement source) {
			dragMode = mode;
			startPoint = point;
			// The capture keeps the moves and the release coming while the cursor leaves the page.
			if(source != null)
				source.CaptureMouse();
		}
		/// <summary>
		/// The selected controls that can be moved or resized with the mouse; bands are left out.
		/// </summary>
		IEnumerable<FrameworkElement> GetSelectedControls() {
			return selectionService.GetSelectedControls()
				.Select(x => findControlService.Find(x.Name, x.DetailPath))
				.Where(x => x != null && x.GetBrickOwnerType().IsControl())
				.ToList();
		}
	}
}
