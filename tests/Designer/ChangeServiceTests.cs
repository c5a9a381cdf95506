/*
 * Unit tests of ChangeServiceBase. Most tests queue edits through the service's Move, Resize,
 * ChangeText, font, DropField or page-settings methods, then check what CommitChanges hands to a
 * recording invoker. The invoker stores each batch it receives as one array in Calls, so a test
 * can tell how many commits reached it and which actions each held, and Calls stays empty until a
 * commit. One test instead reads the KnownType list of ExecuteCommandAction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.ServiceModel.DataContracts;
using Xunit;

namespace Tests.Designer {
	public class ChangeServiceTests {
		class Invoker : IEditActionsInvoker {
			public readonly List<EditActionBase[]> Calls = new List<EditActionBase[]>();
			public void Invoke(EditActionBase[] actions) {
				Calls.Add(actions);
			}
		}
		readonly Invoker invoker = new Invoker();
		readonly ChangeServiceBase changeService;
		public ChangeServiceTests() {
			changeService = new ChangeServiceBase(invoker);
		}
		/// <summary>
		/// Fails the test unless the commit produced exactly one Invoke call holding exactly one
		/// action of type T, then returns that action so the caller can check its fields.
		/// </summary>
		T CommitSingle<T>() where T : EditActionBase {
			changeService.CommitChanges();
			return Assert.IsType<T>(Assert.Single(Assert.Single(invoker.Calls)));
		}

		[Fact]
		public void MoveAndResizeOfTheSelectionGoInOneCall() {
			// Two moves and a resize queued before one commit must arrive as a single batch, in
			// the order they were queued.
			changeService.Move("label1", 5, -2);
			changeService.Move("label2", 5, -2);
			changeService.Resize("label3", -3, 0, 0, 4.5);
			Assert.Empty(invoker.Calls);
			changeService.CommitChanges();
			EditActionBase[] actions = Assert.Single(invoker.Calls);
			Assert.Equal(new[] { "label1", "label2", "label3" }, actions.Select(x => x.ControlName));
			MoveControlAction move = Assert.IsType<MoveControlAction>(actions[1]);
			Assert.Equal(5f, move.OffsetX);
			Assert.Equal(-2f, move.OffsetY);
			ResizeControlAction resize = Assert.IsType<ResizeControlAction>(actions[2]);
			// Resize takes its four offsets as doubles in left, top, right, bottom order, and the
			// action holds them as floats; -3 and 4.5 are exact in both types, so equality holds.
			Assert.Equal(new[] { -3f, 0f, 0f, 4.5f }, new[] { resize.Left, resize.Top, resize.Right, resize.Bottom });
			// The queue is empty after a commit, and an empty commit sends nothing.
			changeService.CommitChanges();
			Assert.Single(invoker.Calls);
		}

		[Fact]
		public void GridCommandActionsAreKnownTypesOfTheCommandAction() {
			// Mono can't serialize an edit action (one of them carries a WPF type), so the list the
			// serializer reads is checked instead.
			var knownTypes = typeof(ExecuteCommandAction).GetCustomAttributes(typeof(KnownTypeAttribute), false).Cast<KnownTypeAttribute>().Select(x => x.Type);
			Assert.Contains(typeof(AlignGridCommandAction), knownTypes);
			Assert.Contains(typeof(AlignSizeToGridCommandAction), knownTypes);
		}

		[Fact]
		public void EditedTextIsAssignedToTheTextProperty() {
			changeService.ChangeText("label1", "Total:");
			AssignPropertyAction action = CommitSingle<AssignPropertyAction>();
			Assert.Equal("label1", action.ControlName);
			Assert.Equal("Text", action.PropertyName);
			Assert.Equal("Total:", action.Value);
		}

		[Fact]
		public void FontNameAndSizeChangeOnlyTheirPartOfTheFont() {
			changeService.ChangeFontFamily("label1", "Verdana");
			changeService.ChangeFontSize("label1", 14);
			changeService.CommitChanges();
			ChangeFontAction[] actions = Assert.Single(invoker.Calls).Cast<ChangeFontAction>().ToArray();
			Assert.Equal("Verdana", actions[0].FontFamilyName);
			// A family change leaves size and style null, while a size change sets the family to
			// an empty string rather than null; either way each action carries only the part of
			// the font that changed.
			Assert.Null(actions[0].FontSize);
			Assert.Null(actions[0].FontStyle);
			Assert.Equal("", actions[1].FontFamilyName);
			Assert.Equal(14f, actions[1].FontSize);
			Assert.Null(actions[1].FontStyle);
		}

		[Fact]
		public void DroppedFieldIsPlacedInItsContainer() {
			FieldInfo field = new FieldInfo { Binding = new XRBindingProxy { DataMember = "Products.ProductName", DataSource = new DataSourceId("ds") } };
			// The drop point arrives as doubles and the action holds floats (12 and 30.5 are exact
			// in both), while Assert.Same requires the very FieldInfo instance passed in to be
			// carried through.
			changeService.DropField("detailBand1", 12, 30.5, field, new FieldInfo[0]);
			DropFieldAction action = CommitSingle<DropFieldAction>();
			Assert.Equal("detailBand1", action.ParentName);
			Assert.Equal(12f, action.Left);
			Assert.Equal(30.5f, action.Top);
			Assert.Same(field, action.FieldInfo);
			Assert.Empty(action.CellFieldInfos);
		}

		[Fact]
		public void PageSettingsTravelInTheFormTheyAreReadBack() {
			XtraPageSettingsBase pageSettings = new XtraPageSettingsBase { Landscape = true };
			pageSettings.MarginsF.Left = 50;
			changeService.ChangePageSettings(pageSettings);
			ChangePageSettingsAction action = CommitSingle<ChangePageSettingsAction>();
			XtraPageSettingsBase readBack = new XtraPageSettingsBase();
			// The settings are read back into a fresh object, so the test checks the serialized
			// form: the changed Landscape flag and left margin, and the untouched top margin that
			// still equals the original's.
			Helper.DeserializePageSettings(readBack, action.SerializedPageData);
			Assert.True(readBack.Landscape);
			Assert.Equal(50f, readBack.MarginsF.Left);
			Assert.Equal(pageSettings.MarginsF.Top, readBack.MarginsF.Top);
		}
	}
}
