/*
 * Subclasses decide how bounds follow an offset (GetNewBounds), which change to queue for a
 * control (AcceptChange) and which events to raise, while the base keeps the bounds maps and the
 * capture outlines. Calls must come in the order Start, any number of Drag, then End, because End
 * reads newBounds for every control Start recorded.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// The common part of moving and resizing controls with the mouse. While dragging, a capture
	/// outline per control follows its new bounds (in page-content coordinates); at the end each
	/// control whose bounds changed sends its change, and the changes are committed at once.
	/// </summary>
	public abstract class DragServiceBase {
		readonly ICapturePaintService capturePaintService;
		readonly IPageContentProvider pageContentProvider;
		readonly IChangeService changeService;
		/// <summary>
		/// The controls being dragged, each with its bounds at Start; cleared at both Start and
		/// End.
		/// </summary>
		readonly Dictionary<FrameworkElement, Rect> startBounds = new Dictionary<FrameworkElement, Rect>();
		/// <summary>
		/// Replaced by a new dictionary on each Drag instead of cleared, so a map already handed to
		/// OnBoundsChanging is not altered by later drags.
		/// </summary>
		Dictionary<FrameworkElement, Rect> newBounds = new Dictionary<FrameworkElement, Rect>();

		protected DragServiceBase(ICapturePaintService capturePaintService, IPageContentProvider pageContentProvider, IChangeService changeService) {
			Guard.ArgumentNotNull(capturePaintService, "capturePaintService");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(changeService, "changeService");
			this.capturePaintService = capturePaintService;
			this.pageContentProvider = pageContentProvider;
			this.changeService = changeService;
		}
		protected IChangeService ChangeService {
			get { return changeService; }
		}

		protected void Start(IEnumerable<FrameworkElement> controls) {
			startBounds.Clear();
			FrameworkElement pageContent = pageContentProvider.PageContent;
			foreach(FrameworkElement control in controls) {
				Rect bounds = new Rect(control.TranslatePoint(new Point(), pageContent), new Size(control.ActualWidth, control.ActualHeight));
				// The id is taken from the count before Add, so the first control draws outline 0,
				// the second outline 1.
				capturePaintService.Draw(GetCaptureId(startBounds.Count), bounds.TopLeft, pageContent, bounds.Size);
				startBounds.Add(control, bounds);
			}
			// A zero-offset Drag fills newBounds for every control at once, so End can index it
			// even when no mouse move followed.
			Drag(new Vector());
		}
		protected void Drag(Vector offset) {
			newBounds = new Dictionary<FrameworkElement, Rect>();
			foreach(KeyValuePair<FrameworkElement, Rect> pair in startBounds) {
				// Bounds are always derived from the start bounds and the total offset, so offsets
				// do not add up: moves of 5 and then 8 leave a control 8 from its start.
				Rect bounds = GetNewBounds(pair.Value, offset);
				capturePaintService.Change(GetCaptureId(newBounds.Count), bounds.TopLeft, pageContentProvider.PageContent, bounds.Size);
				newBounds.Add(pair.Key, bounds);
			}
			OnBoundsChanging(new BoundsChangedEventArgs(newBounds));
		}
		protected void End() {
			// Erases ids 0 to Count minus one, the same ids Start drew.
			for(int i = 0; i < startBounds.Count; i++)
				capturePaintService.Erase(GetCaptureId(i));
			bool changed = false;
			foreach(KeyValuePair<FrameworkElement, Rect> pair in startBounds) {
				if(newBounds[pair.Key] != pair.Value) {
					AcceptChange(pair.Key.GetDesignName(), pair.Value, newBounds[pair.Key]);
					changed = true;
				}
			}
			startBounds.Clear();
			// A drag that ended where it began commits nothing.
			if(changed)
				changeService.CommitChanges();
			OnCompleted();
		}
		string GetCaptureId(int index) {
			// A subclass named Foo gets ids Foo0, Foo1 and so on, so the outlines of different
			// drag services do not collide.
			return GetType().Name + index;
		}
		protected abstract Rect GetNewBounds(Rect bounds, Vector offset);
		protected abstract void AcceptChange(string controlName, Rect oldBounds, Rect newBounds);
		protected abstract void OnBoundsChanging(BoundsChangedEventArgs e);
		protected abstract void OnCompleted();
	}
}
