/*
 * Reports export progress to a model through two caller-supplied callbacks. Assigning
 * ProgressValue or ProgressVisibility stores the value and then invokes the matching callback, so
 * every assignment raises one notification, even when the value is unchanged. The maximum is set
 * once in the constructor, and both CanSet flags return true, so consumers may write both
 * properties.
 */
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using DevExpress.Utils;

namespace DevExpress.Xpf.Printing.Export {
	internal class ModelExportProgressStrategy : IModelProgressStrategy {
		System.Action notifyProgressChanged;
		System.Action notifyProgressVisibilityChanged;
		int progressValue;
		int progressMaximum;
		bool progressVisibility;
		public int ProgressValue {
			get { return progressValue; }
			set {
				progressValue = value;
				NotifyProgressChanged();
			}
		}
		public int ProgressMaximum {
			get { return progressMaximum; }
		}
		public bool ProgressVisibility {
			get { return progressVisibility; }
			set {
				progressVisibility = value;
				NotifyProgressVisibilityChanged();
			}
		}
		public bool CanSetProgressValue {
			get { return true; }
		}
		public bool CanSetProgressVisibility {
			get { return true; }
		}
		public ModelExportProgressStrategy(int progressMaximum, System.Action notifyProgressChanged, System.Action notifyProgressVisibilityChanged) {
			Guard.ArgumentNotNull(notifyProgressChanged, "notifyProgressChanged");
			Guard.ArgumentNotNull(notifyProgressVisibilityChanged, "notifyProgressVisibilityChanged");
			this.notifyProgressChanged = notifyProgressChanged;
			this.notifyProgressVisibilityChanged = notifyProgressVisibilityChanged;
			// The maximum is stored exactly as given, with no range check, and only the getter
			// exposes it afterward.
			this.progressMaximum = progressMaximum;
		}
		void NotifyProgressChanged() {
			if (notifyProgressChanged != null)
				notifyProgressChanged();
		}
		void NotifyProgressVisibilityChanged() {
			if (notifyProgressVisibilityChanged != null)
				notifyProgressVisibilityChanged();
		}
	}
}
