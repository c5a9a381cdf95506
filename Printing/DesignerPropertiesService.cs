/*
 * Answers whether an element is being shown in a visual designer, by asking WPF's
 * DesignerProperties.
 */
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Printing {
	public class DesignerPropertiesService : IDesignerPropertiesService {
		public bool GetIsInDesignMode(DependencyObject element) {
			return DesignerProperties.GetIsInDesignMode(element);
		}
	}
}
