namespace DevExpress.Xpf.Printing.XamlExport {
	/// <summary>
	/// The XAML dialect a service writes pages in.
	/// </summary>
	public enum XamlCompatibility {
		Wpf
	}
}
