/*
 * Event arguments carrying the data member names given at construction; only code within the same
 * assembly can create them.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class FieldListNodesEventArgs : EventArgs {
		public IEnumerable<string> LoadedDataMembers { get; private set; }
		internal FieldListNodesEventArgs(IEnumerable<string> loadedDataMembers) {
			LoadedDataMembers = loadedDataMembers;
		}
	}
}
