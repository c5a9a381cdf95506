using DevExpress.Utils;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Identifies a report element by its name and the detail path of the report it lives in.
	/// </summary>
	public class NameDetailPathPair {
		public NameDetailPathPair(string name, string detailPath) {
			Name = name;
			DetailPath = detailPath;
		}
		public string Name { get; private set; }
		public string DetailPath { get; private set; }
		public override bool Equals(object obj) {
			NameDetailPathPair other = obj as NameDetailPathPair;
			return other != null && Name == other.Name && DetailPath == other.DetailPath;
		}
		public override int GetHashCode() {
			return HashCodeHelper.CalcHashCode(Name, DetailPath);
		}
	}
}
