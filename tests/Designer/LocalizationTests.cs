/*
 * Checks that every ReportDesignerStringId has a non-empty default text, and that the embedded
 * resources hold the same text under "ReportDesignerStringId." followed by the id name. It also
 * checks that a localizer whose resource manager cannot find its strings falls back to those
 * defaults.
 */
using System;
using System.Linq;
using System.Resources;
using DevExpress.Xpf.ReportDesigner;
using Xunit;

namespace Tests.Designer {
	public class LocalizationTests {
		/// <summary>
		/// Exposes the protected CreateResourceManagerCore so the test can read the resources
		/// directly.
		/// </summary>
		class ResXLocalizer : ReportDesignerResXLocalizer {
			public ResourceManager ResourceManager { get { return CreateResourceManagerCore(); } }
		}
		/// <summary>
		/// Points the resource manager at the base name "Missing"; the test expects the default
		/// text back.
		/// </summary>
		class MissingResXLocalizer : ReportDesignerResXLocalizer {
			protected override ResourceManager CreateResourceManagerCore() {
				return new ResourceManager("Missing", typeof(ReportDesignerResXLocalizer).Assembly);
			}
		}

		[Fact]
		public void EveryStringHasADefaultThatTheResourcesHoldAndGetStringReturns() {
			ReportDesignerLocalizer defaults = new ReportDesignerLocalizer();
			ResourceManager resources = new ResXLocalizer().ResourceManager;
			foreach(ReportDesignerStringId id in Enum.GetValues(typeof(ReportDesignerStringId)).Cast<ReportDesignerStringId>()) {
				string value = defaults.GetLocalizedString(id);
				Assert.False(string.IsNullOrEmpty(value), id.ToString());
				Assert.Equal(value, resources.GetString("ReportDesignerStringId." + id));
				Assert.Equal(value, ReportDesignerLocalizer.GetString(id));
			}
			// The status text is a format string with four placeholders filled in order, so 1, 2,
			// 3 and 4 land after X, Y, Width and Height.
			Assert.Equal("X: 1  Y: 2  Width: 3  Height: 4", string.Format(ReportDesignerLocalizer.GetString(ReportDesignerStringId.StatusInfoDisplayText), 1, 2, 3, 4));
		}

		[Fact]
		public void AMissingResourceFallsBackToTheDefaultString() {
			Assert.Equal("Data Binding", new MissingResXLocalizer().GetLocalizedString(ReportDesignerStringId.BindingEditorCaption));
		}
	}
}
