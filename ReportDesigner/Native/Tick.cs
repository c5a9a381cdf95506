namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// One ruler mark: its distance in pixels from the page edge, its kind and, for a text tick,
	/// the number shown.
	/// </summary>
	public class Tick {
		public Tick(double offset, TickType tickType, string text) {
			Offset = offset;
			TickType = tickType;
			Text = text;
		}
		public double Offset { get; private set; }
		public TickType TickType { get; private set; }
		public string Text { get; private set; }
	}
}
