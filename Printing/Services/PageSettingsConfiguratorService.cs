/*
 * Edits page settings through a dialog assembled row by row with ServiceDialog.AddRow. Margins are
 * shown in inches, dividing by 96, and converted back by multiplying. When the dialog is accepted,
 * a copy of the settings receives the chosen paper, orientation and margins and is assigned back
 * in one step; when it is cancelled, nothing changes.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing.Services {
	/// <summary>
	/// Shows a dialog for the paper size, the orientation and the margins (in inches) and writes
	/// the accepted values into the page settings.
	/// </summary>
	public class PageSettingsConfiguratorService : IPageSettingsConfiguratorService {
		/// <summary>
		/// Units per inch, used to turn margins into inches for display and back again.
		/// </summary>
		const float Dpi = 96;
		/// <summary>
		/// Widths and heights are compared directly with the settings' PaperWidth and PaperHeight,
		/// so they must be in the same units.
		/// </summary>
		static readonly PaperSize[] paperSizes = {
			new PaperSize("Letter", 816, 1056),
			new PaperSize("Legal", 816, 1344),
			new PaperSize("A4", 794, 1123),
			new PaperSize("A5", 559, 794),
		};

		public void Configure(XtraPageSettingsBase pageSettings) {
			Grid content = new Grid();
			ComboBox paper = ServiceDialog.AddRow(content, GetString(PrintingStringId.PageSetupPaperSize), new ComboBox { ItemsSource = paperSizes });
			// The match must be exact, and when no size matches the selection stays null and the
			// paper size is left as it was.
			paper.SelectedItem = paperSizes.FirstOrDefault(x => x.Width == pageSettings.PaperWidth && x.Height == pageSettings.PaperHeight);
			RadioButton portrait = ServiceDialog.AddRow(content, null, new RadioButton { Content = GetString(PrintingStringId.PageSetupOrientationPortrait), IsChecked = !pageSettings.Landscape });
			RadioButton landscape = ServiceDialog.AddRow(content, null, new RadioButton { Content = GetString(PrintingStringId.PageSetupOrientationLandscape), IsChecked = pageSettings.Landscape });
			ServiceDialog.AddRow(content, null, new TextBlock { Text = string.Format(GetString(PrintingStringId.PageSetupMarginsCaptionFormat), GetString(PrintingStringId.PageSetupInches)) });
			TextBox left = AddMarginRow(content, PrintingStringId.PageSetupMarginsLeft, pageSettings.MarginsF.Left);
			TextBox top = AddMarginRow(content, PrintingStringId.PageSetupMarginsTop, pageSettings.MarginsF.Top);
			TextBox right = AddMarginRow(content, PrintingStringId.PageSetupMarginsRight, pageSettings.MarginsF.Right);
			TextBox bottom = AddMarginRow(content, PrintingStringId.PageSetupMarginsBottom, pageSettings.MarginsF.Bottom);
			// A dialog that is not accepted leaves the settings untouched.
			if(!new ServiceDialog(GetString(PrintingStringId.PageSetupWindowTitle), content).Run())
				return;
			// The values are set on a copy and assigned at once, so the settings change once, as a whole.
			XtraPageSettingsBase result = new XtraPageSettingsBase();
			// Starting from a full copy keeps every setting that the dialog does not edit.
			result.Assign(pageSettings);
			PaperSize paperSize = (PaperSize)paper.SelectedItem;
			if(paperSize != null) {
				result.PaperWidth = paperSize.Width;
				result.PaperHeight = paperSize.Height;
			}
			// An unset (null) state counts as portrait.
			result.Landscape = landscape.IsChecked == true;
			// Each margin keeps its old value unless a new, valid one was typed.
			result.MarginsF.Left = GetMargin(left, result.MarginsF.Left);
			result.MarginsF.Top = GetMargin(top, result.MarginsF.Top);
			result.MarginsF.Right = GetMargin(right, result.MarginsF.Right);
			result.MarginsF.Bottom = GetMargin(bottom, result.MarginsF.Bottom);
			pageSettings.Assign(result);
		}
		static TextBox AddMarginRow(Grid content, PrintingStringId caption, float margin) {
			return ServiceDialog.AddRow(content, GetString(caption), new TextBox { Text = FormatInches(margin) });
		}
		static string FormatInches(float margin) {
			// Up to two decimals in the current culture, so 96 shows as "1" and 72 as "0.75".
			return (margin / Dpi).ToString("0.##", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// The margin typed in inches, in pixels; the old margin when the text is unchanged or not a number.
		/// </summary>
		static float GetMargin(TextBox editor, float oldMargin) {
			float inches;
			// Untouched text keeps the exact old value, because a margin of 100 shows as "1.04",
			// which would parse back to 99.84.
			if(editor.Text == FormatInches(oldMargin))
				return oldMargin;
			// For example "0.5" gives 48, while text that is negative or not a number keeps the
			// old margin.
			return float.TryParse(editor.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out inches) && inches >= 0 ? inches * Dpi : oldMargin;
		}
		static string GetString(PrintingStringId id) {
			return PrintingLocalizer.GetString(id);
		}
		/// <summary>
		/// ToString returns the name, which is the text the combo box shows for each size.
		/// </summary>
		class PaperSize {
			public PaperSize(string name, float width, float height) {
				Name = name;
				Width = width;
				Height = height;
			}
			public string Name { get; private set; }
			public float Width { get; private set; }
			public float Height { get; private set; }
			public override string ToString() {
				return Name;
			}
		}
	}
}
