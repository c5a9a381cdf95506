// Stand-in for the outside utility library's localization base classes: a string table per
// string-id enum, and a localizer that reads a resource file and falls back to such a table.
using System.Collections.Generic;
using System.Resources;

namespace DevExpress.Utils.Localization {
	/// <summary>
	/// A table of strings keyed by the members of T; derived classes fill it in PopulateStringTable.
	/// </summary>
	public abstract class XtraLocalizer<T> where T : struct {
		readonly Dictionary<T, string> strings = new Dictionary<T, string>();
		protected XtraLocalizer() {
			PopulateStringTable();
		}
		protected virtual void PopulateStringTable() {
		}
		protected void AddString(T id, string value) {
			strings[id] = value;
		}
		/// <summary>
		/// An id with no string gives the empty string.
		/// </summary>
		public virtual string GetLocalizedString(T id) {
			string value;
			return strings.TryGetValue(id, out value) ? value : string.Empty;
		}
	}
	/// <summary>
	/// Reads strings from a resource file under the key "EnumTypeName.Member"; a missing resource
	/// or key gives the embedded localizer's string.
	/// </summary>
	public abstract class DXResXLocalizer<T> : XtraLocalizer<T> where T : struct {
		readonly XtraLocalizer<T> embeddedLocalizer;
		ResourceManager resourceManager;
		protected DXResXLocalizer(XtraLocalizer<T> embeddedLocalizer) {
			Guard.ArgumentNotNull(embeddedLocalizer, "embeddedLocalizer");
			this.embeddedLocalizer = embeddedLocalizer;
		}
		protected abstract ResourceManager CreateResourceManagerCore();
		public override string GetLocalizedString(T id) {
			if(resourceManager == null)
				resourceManager = CreateResourceManagerCore();
			string value = null;
			try {
				value = resourceManager.GetString(typeof(T).Name + "." + id);
			} catch(MissingManifestResourceException) {
			}
			return value ?? embeddedLocalizer.GetLocalizedString(id);
		}
	}
}
