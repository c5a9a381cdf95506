namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// A report parameter as the client holds it; IParameterContainer lists them by path.
	/// </summary>
	public interface IClientParameter {
	}
}
