using System;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Lets an editor close the editors popup that shows it.
	/// </summary>
	public class EditorsPopupService {
		public event EventHandler CloseRequested;
		public void ClosePopup() {
			if(CloseRequested != null)
				CloseRequested(this, EventArgs.Empty);
		}
	}
}
