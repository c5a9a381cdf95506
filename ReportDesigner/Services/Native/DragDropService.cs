/*
 * Handles dragging field-list nodes onto the design page. While dragging, it hit-tests the pointer
 * to decide whether a drop would add a new field into a container, bind the field to an existing
 * control, or do nothing, and it shows the matching cursor. On drop it makes the same decision and
 * applies it through the change service, committing right after. Both handlers return early when
 * no page content is loaded.
 */
using System;
using System.Windows.Input;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.Core;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.XtraReports.Service.Native;
using System.Linq;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using DevExpress.Data.Browsing.Design;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class DragDropService : IDragDropService {
		enum DropFieldListNodeAction {
			None,
			Add,
			Bind
		}
		
		readonly ICursorService cursorService;
		readonly IFindControlService findControlService;
		readonly IPageContentProvider pageContentProvider;
		readonly IChangeService changeService;

		public DragDropService(ICursorService cursorService, IFindControlService findControlService, IPageContentProvider pageContentProvider, IChangeService changeService) {
			Guard.ArgumentNotNull(cursorService, "cursorService");
			Guard.ArgumentNotNull(findControlService, "findControlService");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(changeService, "changeService");
			
			this.cursorService = cursorService;
			this.findControlService = findControlService;
			this.pageContentProvider = pageContentProvider;
			this.changeService = changeService;
		}
		#region IDragDropService Members
		public void HandleDragFieldListNode(DragFieldListNodeEventArgs e) {
            if (pageContentProvider.PageContent == null)
                return;

            Point mousePosition = e.MouseEventArgs.GetPosition(pageContentProvider.PageContent);
            // The drop handler uses the same decision, so the cursor shown here matches what a
            // drop at this point would do.
            DropFieldListNodeAction action = GetDropFieldListNodeAction(mousePosition, e.FieldListNode.Specifics);
			
			switch(action) {
				case DropFieldListNodeAction.None:
					cursorService.SetCursor(e.Source, DesignerCustomCursors.UnavailableCursor);
					break;
				case DropFieldListNodeAction.Add:
					cursorService.SetCursor(e.Source, DesignerCustomCursors.DragAddCursor);
					break;
				case DropFieldListNodeAction.Bind:
					cursorService.SetCursor(e.Source, DesignerCustomCursors.DragBindCursor);
					break;
				default:
					throw new NotSupportedException();
			}			
			// Moves the cursor to the mouse point measured relative to the page content.
			cursorService.SetCursorPosition(mousePosition, pageContentProvider.PageContent);
		}

		public void HandleDropFieldListNode(DragFieldListNodeEventArgs e) {
			// The cursor is reset to an arrow before the early return, so the drag cursor is never
			// left showing after a drop.
			cursorService.SetCursor(e.Source, Cursors.Arrow);
            if (pageContentProvider.PageContent == null)
                return;

            Point mousePosition = e.MouseEventArgs.GetPosition(pageContentProvider.PageContent);
            DropFieldListNodeAction action = GetDropFieldListNodeAction(mousePosition, e.FieldListNode.Specifics);
			switch(action) {
				case DropFieldListNodeAction.None:
					break;
				case DropFieldListNodeAction.Bind:
					// Bind is returned only when HitTest at this position found a hot area whose
					// element is a bindable control.
					HotArea hotArea = findControlService.HitTest(mousePosition);
					ApplyBinding(hotArea.Element, e.FieldListNode);
					break;
				case DropFieldListNodeAction.Add:
					DropField(e.MouseEventArgs, e.FieldListNode);
					break;
			}
		}
		#endregion

		/// <summary>
		/// A container target accepts a node whose specifics are determinate, giving Add. A control
		/// flagged CanXRBindOnClient accepts a node that can bind, giving Bind. The container check
		/// is made first, and no hot area gives None.
		/// </summary>
		DropFieldListNodeAction GetDropFieldListNodeAction(Point pos, TypeSpecifics specifics) {
			if(pageContentProvider.PageContent == null)
				return DropFieldListNodeAction.None;
			HotArea hotArea = findControlService.HitTest(pos);
			if(hotArea != null) {
				BrickOwnerType? type = DesignProperties.GetBrickOwnerType(hotArea.Element);
				if(type.IsContainer() && specifics.IsDeterminate())
					return DropFieldListNodeAction.Add;
				if(type.IsControl() && DesignProperties.GetCanXRBindOnClient(hotArea.Element) && specifics.CanBindTo()) 
					return DropFieldListNodeAction.Bind;
			}
			return DropFieldListNodeAction.None;
		}
		
		void ApplyBinding(FrameworkElement element, FieldListNode node) {
			changeService.AssignXRBinding(element.GetDesignName(), XRBindingHelper.FromFieldListNode(node));
			changeService.CommitChanges();
		}

		void DropField(MouseEventArgs e, FieldListNode node) {
			// Hit-tests again with a filter that keeps only container hot areas, then takes the
			// mouse position in that container's own coordinates as the drop point.
			HotArea hotArea = findControlService.HitTest(e.GetPosition(pageContentProvider.PageContent),
				delegate(HotArea h) { return DesignProperties.GetBrickOwnerType(h.Element).IsContainer(); });
			string containerName = hotArea.Element.GetDesignName();
			Point pos = e.GetPosition(hotArea.Element);
			// Child nodes that can bind are sent as extra field infos; the others are left out.
			changeService.DropField(containerName, pos.X, pos.Y,
				CreateFieldInfo(node),
				node.ChildNodes.Where(x => x.Specifics.CanBindTo())
					   .Select(x => CreateFieldInfo(x)).ToArray());
			changeService.CommitChanges();
		}

		/// <summary>
		/// Pairs the binding built from the node with the node's type specifics.
		/// </summary>
		static FieldInfo CreateFieldInfo(FieldListNode node) {
			return new FieldInfo() {
				Binding = XRBindingHelper.FromFieldListNode(node),
				Specifics = node.Specifics
			};
		}
	}
}
