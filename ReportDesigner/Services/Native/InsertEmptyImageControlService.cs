/*
 * Puts an EmptyImageControl into each page element whose HasImage design property is explicitly
 * false.
 */
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	public class InsertEmptyImageControlService : IPageContentDecorator {
		#region IPageContentDecorator Members

		public void Decorate(FrameworkElement pageContent) {
			LayoutHelper.ForEachElement(pageContent, delegate(FrameworkElement element) {
				bool? hasImage = DesignProperties.GetHasImage(element);
				if(hasImage.HasValue && !hasImage.Value) {
					// The cast expects such elements to be Borders, and the new control replaces
					// any existing child.
					Border border = (Border)element;
					border.Child = new EmptyImageControl();
				}
			});
		}

		#endregion
	}
}
