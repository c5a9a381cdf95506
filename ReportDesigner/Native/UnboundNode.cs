/*
 * Defines field list nodes for items that have no data source: a group node that holds children,
 * plus leaf nodes for a label, a checkbox and a picture. Each node passes a null data source and a
 * null data member to FieldListNode. It takes its caption from the localizer and describes its
 * value type through a PropertyDescriptorProxy built from a TypeSpecifics value.
 */
using System;
using System.Text;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.Data.Browsing.Design;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public abstract class UnboundNode : FieldListNode
    {
        public UnboundNode(ReportDesignerStringId stringId, bool isList, TypeSpecifics specifics, params FieldListNode[] childNodes)
            : base(null, null, ReportDesignerLocalizer.GetString(stringId), isList, new PropertyDescriptorProxy(specifics), childNodes) {
        }
        /// <summary>
        /// Leaf form of the constructor: the node is not a list and has no child nodes.
        /// </summary>
        public UnboundNode(ReportDesignerStringId stringId, TypeSpecifics specifics)
            :
            this(stringId, false, specifics, new FieldListNode[0]) {
        }
        /// <summary>
        /// Returns false for every subclass, so these nodes never count as data-member nodes.
        /// </summary>
        public override bool IsDataMemberNode {
            get { return false; }
        }
    }
    public class UnboundFieldsNode : UnboundNode
    {
        /// <summary>
        /// The group is the only list node here; its children are whatever nodes the caller passes
        /// in.
        /// </summary>
        public UnboundFieldsNode(params FieldListNode[] childNodes)
            : base(ReportDesignerStringId.FieldList_UnboundFieldsNode, true, TypeSpecifics.Object, childNodes) {
        }
    }
    public class UnboundLabelNode : UnboundNode
    {
        public UnboundLabelNode() : base(ReportDesignerStringId.FieldList_UnboundLabelNode, TypeSpecifics.String) { }
    }
    public class UnboundCheckboxNode : UnboundNode
    {
        public UnboundCheckboxNode() : base(ReportDesignerStringId.FieldList_UnboundCheckboxNode, TypeSpecifics.Boolean) { }
    }
    public class UnboundPictureNode : UnboundNode
    {
        public UnboundPictureNode() : base(ReportDesignerStringId.FieldList_UnboundPictureNode, TypeSpecifics.Image) { }
    }
}
