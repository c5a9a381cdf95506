using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Keeps the selected report elements by name and detail path, so the selection outlives the
	/// page content that each edit replaces. Elements the new page content no longer has are
	/// dropped from it.
	/// </summary>
	public class SelectionService : ISelectionService {
		readonly List<NameDetailPathPair> selectedControls = new List<NameDetailPathPair>();

		public SelectionService(IFindControlService findControlService, IPageContentProvider pageContentProvider) {
			Guard.ArgumentNotNull(findControlService, "findControlService");
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			pageContentProvider.PageContentChanged += (s, e) =>
				SetSelectedControls(selectedControls.Where(x => findControlService.Find(x.Name, x.DetailPath) != null));
		}

		#region ISelectionService Members
		public event EventHandler SelectionChanged;
		public int SelectionCount {
			get { return selectedControls.Count; }
		}
		/// <summary>
		/// Returns a copy in selection order; the first item is the primary selection.
		/// </summary>
		public IList<NameDetailPathPair> GetSelectedControls() {
			return selectedControls.ToList();
		}
		/// <summary>
		/// Raises SelectionChanged only when the selection differs from the current one.
		/// </summary>
		public void SetSelectedControls(IEnumerable<NameDetailPathPair> controls) {
			List<NameDetailPathPair> newSelection = controls.Distinct().ToList();
			if(newSelection.SequenceEqual(selectedControls))
				return;
			selectedControls.Clear();
			selectedControls.AddRange(newSelection);
			if(SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}
		#endregion
	}
}
