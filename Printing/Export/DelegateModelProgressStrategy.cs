/*
 * A read-only progress source: each read of the progress value, maximum or visibility calls the
 * function given at construction, so the numbers always come from the caller's state. Setting the
 * value or the visibility throws NotSupportedException, and both CanSet properties return false so
 * that callers can check first.
 */
namespace DevExpress.Xpf.Printing.Export {
	using System;
	using DevExpress.Utils;

	internal class DelegateModelProgressStrategy : IModelProgressStrategy {
		Func<int> getProgressValue;
		Func<int> getProgressMaximum;
		Func<bool> getProgressVisibility;

		public DelegateModelProgressStrategy(Func<int> getProgressValue, Func<int> getProgressMaximum, Func<bool> getProgressVisibility) {
			// Each function is called on every read with no further check, so all three must be
			// non-null.
			Guard.ArgumentNotNull(getProgressValue, "getProgressValue");
			Guard.ArgumentNotNull(getProgressMaximum, "getProgressMaximum");
			Guard.ArgumentNotNull(getProgressVisibility, "getProgressVisibility");
			this.getProgressValue = getProgressValue;
			this.getProgressMaximum = getProgressMaximum;
			this.getProgressVisibility = getProgressVisibility;
		}

		public int ProgressValue { get { return getProgressValue(); } set { throw new NotSupportedException(); } }
		public int ProgressMaximum { get { return getProgressMaximum(); } }
		public bool ProgressVisibility { get { return getProgressVisibility(); } set { throw new NotSupportedException(); } }
		public bool CanSetProgressValue { get { return false; } }
		public bool CanSetProgressVisibility { get { return false; } }

	}
}
