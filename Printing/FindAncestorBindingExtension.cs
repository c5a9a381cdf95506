using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// A binding to the nearest ancestor of AncestorType, on the path GetBindingPath gives.
	/// </summary>
	public abstract class FindAncestorBindingExtension : MarkupExtension {
		public string Path { get; set; }
		protected abstract Type AncestorType { get; }
		protected abstract PropertyPath GetBindingPath();
		public override object ProvideValue(IServiceProvider serviceProvider) {
			Binding binding = new Binding {
				Path = GetBindingPath(),
				RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, AncestorType, 1)
			};
			return binding.ProvideValue(serviceProvider);
		}
	}
}
