using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Printing.Services {
	/// <summary>
	/// Edits a copy of the watermark in a dialog (a text watermark page and a picture watermark
	/// page) and raises EditCompleted with the result.
	/// </summary>
	public class WatermarkService : IWatermarkService {
		public event EventHandler<WatermarkServiceEventArgs> EditCompleted;

		public void Edit(XtraPrinting.Page page, WatermarkProxy currentWatermark, int pagesCount) {
			WatermarkProxy watermark = Copy(currentWatermark);
			Grid textPage = new Grid();
			TextBox text = ServiceDialog.AddRow(textPage, GetString(PrintingStringId.WatermarkText), new TextBox { Text = watermark.Text });
			TextBox color = ServiceDialog.AddRow(textPage, GetString(PrintingStringId.WatermarkTextColor), new TextBox { Text = watermark.ForeColor });
			ComboBox fontName = ServiceDialog.AddRow(textPage, GetString(PrintingStringId.WatermarkFontName), new ComboBox { IsEditable = true, ItemsSource = Fonts.SystemFontFamilies.Select(x => x.Source).OrderBy(x => x), Text = watermark.FontName });
			TextBox fontSize = ServiceDialog.AddRow(textPage, GetString(PrintingStringId.WatermarkFontSize), new TextBox { Text = watermark.FontSize.ToString(CultureInfo.CurrentCulture) });
			CheckBox bold = ServiceDialog.AddRow(textPage, null, new CheckBox { Content = GetString(PrintingStringId.WatermarkFontBold), IsChecked = watermark.FontBold });
			CheckBox italic = ServiceDialog.AddRow(textPage, null, new CheckBox { Content = GetString(PrintingStringId.WatermarkFontItalic), IsChecked = watermark.FontItalic });
			Grid picturePage = new Grid();
			Image image = new Image { MaxWidth = 160, MaxHeight = 160 };
			ShowImage(image, watermark.Image);
			Button loadImage = ServiceDialog.AddRow(picturePage, null, new Button { Content = GetString(PrintingStringId.WatermarkLoadImage) });
			ServiceDialog.AddRow(picturePage, null, image);
			loadImage.Click += (s, e) => LoadImage(watermark, image);
			Grid common = new Grid();
			Slider transparency = ServiceDialog.AddRow(common, GetString(PrintingStringId.WatermarkTransparency), new Slider { Minimum = 0, Maximum = 255, Value = watermark.Transparency });
			CheckBox behind = ServiceDialog.AddRow(common, null, new CheckBox { Content = GetString(PrintingStringId.WatermarkPositionBehind), IsChecked = watermark.ShowBehind });
			TextBox pageRange = ServiceDialog.AddRow(common, GetString(PrintingStringId.WatermarkPageRange), new TextBox { Text = watermark.PageRange, ToolTip = "1-" + pagesCount });
			TabControl tabs = new TabControl();
			tabs.Items.Add(new TabItem { Header = GetString(PrintingStringId.TextWatermarkTitle), Content = textPage });
			tabs.Items.Add(new TabItem { Header = GetString(PrintingStringId.PictureWatermarkTitle), Content = picturePage });
			DockPanel content = new DockPanel();
			DockPanel.SetDock(common, System.Windows.Controls.Dock.Bottom);
			content.Children.Add(common);
			content.Children.Add(tabs);
			ServiceDialog dialog = new ServiceDialog(GetString(PrintingStringId.WatermarkTitle), content);
			dialog.AddButton(GetString(PrintingStringId.WatermarkClearAll), () => {
				text.Text = string.Empty;
				watermark.Image = null;
				ShowImage(image, null);
			});
			bool accepted = dialog.Run();
			if(accepted) {
				watermark.Text = text.Text;
				watermark.ForeColor = color.Text;
				watermark.FontName = fontName.Text;
				float size;
				if(float.TryParse(fontSize.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out size))
					watermark.FontSize = size;
				watermark.FontBold = bold.IsChecked == true;
				watermark.FontItalic = italic.IsChecked == true;
				watermark.Transparency = (int)transparency.Value;
				watermark.ShowBehind = behind.IsChecked == true;
				watermark.PageRange = pageRange.Text;
			}
			if(EditCompleted != null)
				EditCompleted(this, new WatermarkServiceEventArgs(accepted, accepted ? watermark : null));
		}
		static void LoadImage(WatermarkProxy watermark, Image image) {
			DialogService dialogService = new DialogService();
			using(Stream stream = dialogService.ShowOpenFileDialog(GetString(PrintingStringId.WatermarkLoadImage), "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files|*.*")) {
				if(stream == null)
					return;
				MemoryStream data = new MemoryStream();
				stream.CopyTo(data);
				try {
					ShowImage(image, data.ToArray());
					watermark.Image = data.ToArray();
				} catch(Exception e) when(e is NotSupportedException || e is FileFormatException) {
					dialogService.ShowError(GetString(PrintingStringId.WatermarkImageLoadError), GetString(PrintingStringId.WatermarkTitle));
				}
			}
		}
		static void ShowImage(Image image, byte[] data) {
			image.Source = data == null ? null : BitmapFrame.Create(new MemoryStream(data), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
		}
		static WatermarkProxy Copy(WatermarkProxy watermark) {
			WatermarkProxy copy = new WatermarkProxy();
			if(watermark != null) {
				using(MemoryStream stream = new MemoryStream()) {
					watermark.SaveToStream(stream);
					stream.Position = 0;
					copy.RestoreFromStream(stream);
				}
			}
			return copy;
		}
		static string GetString(PrintingStringId id) {
			return PrintingLocalizer.GetString(id);
		}
	}
}
