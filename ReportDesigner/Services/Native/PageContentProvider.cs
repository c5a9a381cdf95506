using System;
using System.Windows;
using DevExpress.Utils;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Reads the page content through the view model and tells the services when new content has
	/// loaded. IsDecorated marks content the decorators have already been scheduled for.
	/// </summary>
	public class PageContentProvider : IPageContentProvider {
		public static readonly DependencyProperty IsDecoratedProperty =
			DependencyProperty.RegisterAttached("IsDecorated", typeof(bool), typeof(PageContentProvider), new PropertyMetadata(false));
		public static bool GetIsDecorated(FrameworkElement element) {
			return (bool)element.GetValue(IsDecoratedProperty);
		}
		public static void SetIsDecorated(FrameworkElement element, bool value) {
			element.SetValue(IsDecoratedProperty, value);
		}

		readonly Func<FrameworkElement> getPageContent;
		public PageContentProvider(Func<FrameworkElement> getPageContent) {
			Guard.ArgumentNotNull(getPageContent, "getPageContent");
			this.getPageContent = getPageContent;
		}
		public FrameworkElement PageContent {
			get { return getPageContent(); }
		}
		public event EventHandler PageContentChanged;
		public void RaisePageContentChanged() {
			if(PageContentChanged != null)
				PageContentChanged(this, EventArgs.Empty);
		}
	}
}
