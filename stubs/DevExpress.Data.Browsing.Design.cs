// Stand-in for the outside data-browsing library: the kinds of field a data source exposes, and the
// base of the pick managers that browse data sources.
using System;
using DevExpress.Data.XtraReports.DataProviders;

namespace DevExpress.Data.Browsing.Design {
	public enum TypeSpecifics {
		Unknown,
		Object,
		List,
		String,
		Number,
		Boolean,
		Image
	}
	public static class TypeSpecificsExtensions {
		/// <summary>
		/// Whether the kind of the field is known.
		/// </summary>
		public static bool IsDeterminate(this TypeSpecifics specifics) {
			return specifics != TypeSpecifics.Unknown;
		}
		/// <summary>
		/// Whether a control can be bound to a field of this kind: plain values, not objects or lists.
		/// </summary>
		public static bool CanBindTo(this TypeSpecifics specifics) {
			return specifics != TypeSpecifics.Unknown && specifics != TypeSpecifics.Object && specifics != TypeSpecifics.List;
		}
	}
	public abstract class PickManagerBase {
		/// <summary>
		/// Hands the tables and views a report can take its data from to the callback, once they are known; the base knows none.
		/// </summary>
		public virtual void GetDataMembers(Action<TableInfo[], TableInfo[]> callback) {
			callback(new TableInfo[0], new TableInfo[0]);
		}
	}
}
