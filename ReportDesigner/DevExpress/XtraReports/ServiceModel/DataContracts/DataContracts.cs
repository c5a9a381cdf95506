/*
 * Defines the data contracts that the report designer client and service exchange: edits to report
 * controls as an EditActionBase hierarchy, plus identifiers, binding and field descriptions, and
 * the designer page payload. Each edit carries the target ControlName. Its concrete type tells the
 * receiver which edit to apply, and subclass members hold the details. The KnownType lists let
 * DataContractSerializer accept a derived instance where a member is declared as a base type.
 * DataSourceId and ReportSessionId compare by their string Value, so separately deserialized
 * copies still match.
 */
using System;
using System.Runtime.Serialization;
using DevExpress.Utils;
using DevExpress.Data.Browsing.Design;
using System.Windows;
namespace DevExpress.XtraReports.ServiceModel.DataContracts {
    /// <summary>
    /// A new edit class has to be added to one of these KnownType lists, here or on its own base
    /// class. Otherwise DataContractSerializer rejects it when it travels through an
    /// EditActionBase-typed member.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ChangeFontAction))]
    [KnownType(typeof(ChangeImageAction))]
    [KnownType(typeof(MoveControlAction))]
    [KnownType(typeof(DropFieldAction))]
    [KnownType(typeof(CallMethodAction))]
    [KnownType(typeof(AssignPropertyAction))]
    [KnownType(typeof(ResizeControlAction))]
    [KnownType(typeof(ChangeParentAction))]
    [KnownType(typeof(ChangeReportMarginsAction))]
    [KnownType(typeof(DeleteControlAction))]
    [KnownType(typeof(ExecuteCommandAction))]
    [KnownType(typeof(AssignWatermarkAction))]
    [KnownType(typeof(ChangeTextAlignmentAction))]
    [KnownType(typeof(ChangePageSettingsAction))]
    [KnownType(typeof(AssignXRBindingAction))]
    public abstract class EditActionBase {
        /// <summary>
        /// Identifies the target control by name, and every edit kind inherits it.
        /// </summary>
        [DataMember]
        public string ControlName { get; set; }
    }

    [DataContract]
    public class AssignXRBindingAction : EditActionBase {
        [DataMember]
        public XRBindingProxy Binding { get; set; }
    }

    [DataContract]
    public class ChangePageSettingsAction : EditActionBase {
        /// <summary>
        /// Carried as raw bytes; nothing in these contracts builds or reads them.
        /// </summary>
        [DataMember]
        public byte[] SerializedPageData { get; set; }
    }

    [DataContract]
    public class ChangeTextAlignmentAction : EditActionBase {
        [DataMember]
        public System.Windows.TextAlignment TextAlignment { get; set; }
    }

    [DataContract]
    public class DataSourceInformation {
        [DataMember]
        public DataSourceId Id { get; set; }
        [DataMember]
        public TypeSpecifics Specifics { get; set; }
        /// <summary>
        /// Two instances are equal when their Ids match by value and their Specifics are equal
        /// under ==; any other object type gives false.
        /// </summary>
        public override bool Equals(object obj) {
            if(!(obj is DataSourceInformation))
                return false;
            DataSourceInformation objInfo = (DataSourceInformation)obj;
            // Static object.Equals returns true when both Ids are null and false when only one is.
            // Otherwise it defers to DataSourceId.Equals, which compares the Value strings.
            return Equals(Id, objInfo.Id)
                   && Specifics == objInfo.Specifics;
        }
        /// <summary>
        /// Hashes the same two members that Equals compares, so value-equal instances hash alike as
        /// long as DataSourceId's hash follows its Value.
        /// </summary>
        public override int GetHashCode() {
            return HashCodeHelper.CalcHashCode(Id, Specifics);
        }
    }

    [DataContract]
    public class ChangeParentAction : EditActionBase {
        [DataMember]
        public string ParentName { get; set; }
        [DataMember]
        public float Left { get; set; }
        [DataMember]
        public float Top { get; set; }
    }

    [DataContract]
    public class DropFieldAction : ChangeParentAction {
        [DataMember]
        public FieldInfo FieldInfo { get; set; }
        [DataMember]
        public FieldInfo[] CellFieldInfos { get; set; }
    }

    /// <summary>
    /// The command subclasses are registered on this class rather than on EditActionBase, so a new
    /// command class belongs in this list.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AlignVerticalCenterCommandAction))]
    [KnownType(typeof(LayoutCenterVerticallyCommandAction))]
    [KnownType(typeof(SendToBackCommandAction))]
    [KnownType(typeof(EqualSpacingHorizontallyCommandAction))]
    [KnownType(typeof(BringToFrontCommandAction))]
    [KnownType(typeof(AlignRightCommandAction))]
    [KnownType(typeof(AlignTopCommandAction))]
    [KnownType(typeof(AlignBottomCommandAction))]
    [KnownType(typeof(AlignHorizontalCenterCommandAction))]
    [KnownType(typeof(AlignInWidthCommandAction))]
    [KnownType(typeof(AlignInHeightCommandAction))]
    [KnownType(typeof(AlignInSizeCommandAction))]
    [KnownType(typeof(AlignLeftCommandAction))]
    [KnownType(typeof(EqualSpacingVerticallyCommandAction))]
    [KnownType(typeof(IncreaseHorizontalSpacingCommandAction))]
    [KnownType(typeof(DecreaseHorizontalSpacingCommandAction))]
    [KnownType(typeof(IncreaseVerticalSpacingCommandAction))]
    [KnownType(typeof(DecreaseVerticalSpacingCommandAction))]
    [KnownType(typeof(RemoveHorizontalSpacingCommandAction))]
    [KnownType(typeof(RemoveVerticalSpacingCommandAction))]
    [KnownType(typeof(LayoutCenterHorizontallyCommandAction))]
    [KnownType(typeof(AlignGridCommandAction))]
    [KnownType(typeof(AlignSizeToGridCommandAction))]
    public abstract class ExecuteCommandAction : EditActionBase {
        /// <summary>
        /// Elements are serialized as object, so each one must be a primitive or a type the
        /// serializer already knows, or serialization fails.
        /// </summary>
        [DataMember]
        public object[] Parameters { get; set; }
    }

    /// <summary>
    /// This and the other empty command classes add no members. The type name sent in the message
    /// is what tells the receiver which command to run.
    /// </summary>
    [DataContract]
    public class AlignBottomCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignGridCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignHorizontalCenterCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignInHeightCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignInSizeCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignInWidthCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignLeftCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignRightCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignSizeToGridCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignTopCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class AlignVerticalCenterCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class BringToFrontCommandAction : ExecuteCommandAction {
    }

    /// <summary>
    /// The color subclass is registered here instead of on EditActionBase; it adds no members, so
    /// only its type tells it apart from a plain property assignment.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AssignColorPropertyAction))]
    public class AssignPropertyAction : EditActionBase {
        [DataMember]
        public string PropertyName { get; set; }
        /// <summary>
        /// Like Parameters, this object-typed value must be a primitive or a known type to
        /// serialize.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }

    [DataContract]
    public class AssignColorPropertyAction : AssignPropertyAction {
    }

    [DataContract]
    public class AssignWatermarkAction : EditActionBase {
        [DataMember]
        public byte[] Watermark { get; set; }
    }

    [DataContract]
    public class ChangeFontAction : EditActionBase {
        [DataMember]
        public string FontFamilyName { get { return this.fontFamilyName; } set { this.fontFamilyName = value; } }
        /// <summary>
        /// Initializers run only for instances created with new. DataContractSerializer does not
        /// run them, so a deserialized message that omits the family name leaves it null, not
        /// empty.
        /// </summary>
        string fontFamilyName = string.Empty;
        [DataMember]
        public float? FontSize { get { return this.fontSize; } set { this.fontSize = value; } }
        /// <summary>
        /// Nullable, so an instance can carry a family name without any size or style.
        /// </summary>
        float? fontSize = null;
        [DataMember]
        public int? FontStyle { get { return this.fontStyle; } set { this.fontStyle = value; } }
        int? fontStyle = null;
    }

    [DataContract]
    public class ChangeImageAction : EditActionBase {
        [DataMember]
        public byte[] Image { get; set; }
    }

    [DataContract]
    public class DataSourceId {
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Leaves Value null; Equals treats two null Values as equal.
        /// </summary>
        public DataSourceId() {
        }
        public DataSourceId(string value) {
            Value = value;
        }

        public override bool Equals(object obj) {
            // String == compares ordinally and case-sensitively, so "a" and "A" differ while two
            // null Values match. The is check also accepts subclasses.
            return obj is DataSourceId && ((DataSourceId)obj).Value == Value;
        }
        public override int GetHashCode() {
            return HashCodeHelper.CalcHashCode(Value);
        }
    }

    /// <summary>
    /// Carries only the inherited ControlName, which names the control this edit targets.
    /// </summary>
    [DataContract]
    public class DeleteControlAction : EditActionBase {
    }

    [DataContract]
    public class DecreaseHorizontalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class DecreaseVerticalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class EqualSpacingHorizontallyCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class EqualSpacingVerticallyCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class IncreaseHorizontalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class IncreaseVerticalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class LayoutCenterHorizontallyCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class LayoutCenterVerticallyCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class RemoveHorizontalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class RemoveVerticalSpacingCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class SendToBackCommandAction : ExecuteCommandAction {
    }

    [DataContract]
    public class FieldInfo {
        [DataMember]
        public XRBindingProxy Binding { get; set; }
        [DataMember]
        public TypeSpecifics Specifics { get; set; }
    }

    [DataContract]
    public class MoveControlAction : EditActionBase {
        [DataMember]
        public float OffsetX { get; set; }
        [DataMember]
        public float OffsetY { get; set; }
    }

    [DataContract]
    public class ReportDesignerPage {
        /// <summary>
        /// Bundles the session identifier with the page's XAML text and two raw byte payloads.
        /// </summary>
        [DataMember]
        public ReportSessionId ReportSessionId { get; set; }
        [DataMember]
        public string Xaml { get; set; }
        [DataMember]
        public byte[] Watermark { get; set; }
        [DataMember]
        public byte[] PageData { get; set; }
    }

    [DataContract]
    public class ReportSessionId {
        [DataMember]
        public string Value { get; set; }

        public ReportSessionId() {
        }
        public ReportSessionId(string value) {
            Value = value;
        }

        /// <summary>
        /// The as cast turns both null and other types into false. Static string.Equals treats two
        /// null Values as equal.
        /// </summary>
        public override bool Equals(object obj) {
            ReportSessionId other = obj as ReportSessionId;
            if(other == null)
                return false;
            return string.Equals(Value, other.Value);
        }
        /// <summary>
        /// With a non-null Value, the hash is the string's hash, so equal sessions share a hash. A
        /// null Value uses the default object hash instead.
        /// </summary>
        public override int GetHashCode() {
            if(Value == null) {
                return base.GetHashCode();
            }
            return Value.GetHashCode();
        }
    }

    [DataContract]
    public class XRBindingProxy {
        [DataMember]
        public string DataMember { get; set; }
        [DataMember]
        public DataSourceId DataSource { get; set; }
    }

    /// <summary>
    /// Each value is how far that edge moves; positive values move it right or down.
    /// </summary>
    [DataContract]
    public class ResizeControlAction : EditActionBase {
        [DataMember]
        public float Left { get; set; }
        [DataMember]
        public float Top { get; set; }
        [DataMember]
        public float Right { get; set; }
        [DataMember]
        public float Bottom { get; set; }
    }

    /// <summary>
    /// The new page margins in pixels.
    /// </summary>
    [DataContract]
    public class ChangeReportMarginsAction : EditActionBase {
        [DataMember]
        public float Left { get; set; }
        [DataMember]
        public float Top { get; set; }
        [DataMember]
        public float Right { get; set; }
        [DataMember]
        public float Bottom { get; set; }
    }

    /// <summary>
    /// Only its type and the inherited ControlName reach the receiver.
    /// </summary>
    [DataContract]
    public class CallMethodAction : EditActionBase {
    }
}
