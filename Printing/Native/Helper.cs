using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing.Native {
	public static class Helper {
		public static bool IsEmpty(IEnumerable source) {
			return source == null || !source.GetEnumerator().MoveNext();
		}
		/// <summary>
		/// Reads page settings written by DataContractSerializer and copies them into pageSettings.
		/// </summary>
		public static void DeserializePageSettings(XtraPageSettingsBase pageSettings, byte[] data) {
			using(MemoryStream stream = new MemoryStream(data))
				pageSettings.Assign((XtraPageSettingsBase)new DataContractSerializer(typeof(XtraPageSettingsBase)).ReadObject(stream));
		}
	}
}
