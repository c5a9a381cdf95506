/*
 * Reads the custom properties of a report control, which are stored as a serialized string
 * attached to a designer element, and turns them into a dictionary. One DataContractSerializer is
 * created on first use and then reused for every later read.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.ServiceModel;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    static class XRControlCustomPropertiesProvider
    {
        static DataContractSerializer xrControlCustomPropertiesSerializer;
        static DataContractSerializer XRControlCustomPropertiesSerializer
        {
            get
            {
                if (xrControlCustomPropertiesSerializer == null)
                    xrControlCustomPropertiesSerializer = new DataContractSerializer(typeof(Dictionary<string, object>), PrintingServiceKnownTypeContainer.GetKnownTypes(null));
                return xrControlCustomPropertiesSerializer;
            }
        }
        public static IDictionary<string, object> GetProperties(FrameworkElement target)
        {
            Guard.ArgumentNotNull(target, "target");
            string customProperties = DesignProperties.GetXRControlCustomProperties(target);
            // Null or empty text skips parsing and returns the shared read-only empty dictionary.
            if (string.IsNullOrEmpty(customProperties))
                return EmptyReadonlyDictionary<string, object>.Instance;
            // The string is encoded as UTF-8 bytes so that the serializer can read it from a
            // stream.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(customProperties)))
            {
                // The "as" cast gives null if the serialized object is not an IDictionary<string,
                // object>.
                return XRControlCustomPropertiesSerializer.ReadObject(stream) as IDictionary<string, object>;
            }
        }
    }
}
