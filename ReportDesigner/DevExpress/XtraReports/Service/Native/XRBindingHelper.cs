/*
 * Builds XRBindingProxy values from a "source;member" string or from a field list node. Each
 * method returns null when its input cannot form a binding.
 */
using System;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.XtraReports.Service.Native
{
    public static class XRBindingHelper {
        const char Separator = ';';

        /// <summary>
        /// Splitting must give exactly two parts. "ds;Orders" gives source "ds" and member
        /// "Orders", while a string with no separator or with two separators gives null.
        /// </summary>
        public static XRBindingProxy RestoreFromString(string value) {
            var parts = value.Split(Separator);
            if (parts.Length != 2)
                return null;
            return new XRBindingProxy() { DataSource = new DataSourceId(parts[0]), DataMember = parts[1] };
        }
        public static XRBindingProxy FromFieldListNode(FieldListNode node) {
            // A node of unknown type or with no data source cannot be bound, so it gives null
            // instead of a proxy.
            if (node == null || node.Specifics == TypeSpecifics.Unknown || node.DataSource == null)
                return null;
            return new XRBindingProxy() { DataSource = node.DataSource.Id, DataMember = node.DataMember };
        }
    }
}
