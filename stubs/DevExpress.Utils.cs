// Stand-in for the outside utility library's DevExpress.Utils namespace: argument guards and the
// numeric helpers the project calls.
using System;

namespace DevExpress.Utils {
	public static class Guard {
		public static void ArgumentNotNull(object value, string name) {
			if(value == null)
				throw new ArgumentNullException(name);
		}
	}
	public static class HashCodeHelper {
		public static int CalcHashCode(params object[] values) {
			int hash = 17;
			foreach(object value in values)
				hash = unchecked(hash * 31 + (value == null ? 0 : value.GetHashCode()));
			return hash;
		}
	}
	public static class ComparingUtils {
		/// <summary>
		/// 0 when the two values lie within epsilon of each other, otherwise the sign of a - b.
		/// </summary>
		public static int CompareDoubles(double a, double b, double epsilon) {
			if(Math.Abs(a - b) <= epsilon)
				return 0;
			return a < b ? -1 : 1;
		}
	}
}
