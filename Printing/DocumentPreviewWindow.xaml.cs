/*
 * Hosts a DocumentPreview in an overlay window and listens to the preview's toolbar clicks, so
 * that the closePreview item hides the window and it can be shown again later.
 */
namespace DevExpress.Xpf.Printing {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Data;
	using DevExpress.Xpf.Printing.Native;
	using System.Windows.Controls.Primitives;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Core;
	using DevExpress.Utils;

	public partial class DocumentPreviewWindow : OverlayWindow {
		public DocumentPreview Preview { get { return preview; } }
		public IDocumentPreviewModel Model { get{ return preview.Model; } set { preview.Model = value; } }
		public DocumentPreviewWindow() {
			this.InitializeComponent();
			preview.barManager.ItemClick += new ItemClickEventHandler(barManager_ItemClick);
		}
		void barManager_ItemClick(object sender, ItemClickEventArgs e) {
			// Only the item named closePreview is acted on here; the preview's own click handler
			// does nothing for that item.
			if(e.Item.Name == "closePreview") {
				e.Handled = true;
				Hide();
			}
		}
	}
}
