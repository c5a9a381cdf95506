namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Keeps the rulers in step with the page.
	/// </summary>
	public interface IRulerService {
	}
}
