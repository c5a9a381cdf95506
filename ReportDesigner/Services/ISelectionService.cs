/*
 * Selection is held as name and detail path pairs, which HitTestHandler turns back into elements
 * with IFindControlService.Find.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Keeps the selected report elements.
	/// </summary>
	public interface ISelectionService {
		int SelectionCount { get; }
		IList<NameDetailPathPair> GetSelectedControls();
		event EventHandler SelectionChanged;
		void SetSelectedControls(IEnumerable<NameDetailPathPair> controls);
	}
}
