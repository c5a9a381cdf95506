namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Whether a report element's text can be edited in place.
	/// </summary>
	public enum TextEditMode {
		Unavailable,
		Inplace
	}
}
