using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner {
    /// <summary>
    /// Builds the smart tag editor that loads a picture file into an image control.
    /// </summary>
    public class ReportImageEditorCreator : IReportControlEditorCreator {
        const string ImageFilter = "Image Files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All Files|*.*";

        /// <summary>
        /// A button that asks for a picture file and raises ImageChanged with its bytes.
        /// </summary>
        class ImageEditor : Button {
            readonly IDialogService dialogService;
            public event EventHandler<ChangeImageEventArgs> ImageChanged;
            public ImageEditor(IDialogService dialogService, string caption) {
                this.dialogService = dialogService;
                Content = caption;
            }
            protected override void OnClick() {
                base.OnClick();
                using(Stream stream = dialogService.ShowOpenFileDialog((string)Content, ImageFilter)) {
                    if(stream == null)
                        return;
                    var bytes = new MemoryStream();
                    stream.CopyTo(bytes);
                    if(ImageChanged != null)
                        ImageChanged(this, new ChangeImageEventArgs(bytes.ToArray()));
                }
            }
        }

        #region IReportControlEditorCreator Members
        public string Caption { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ImageEditorCaption); } }
        /// <summary>
        /// A loaded picture is sent as the control's new image and committed, and the popup closes.
        /// </summary>
        public Control CreateEditor(ReportControlInfo controlInfo, EditorServices services, IDictionary<string, object> customProperties) {
            var editor = new ImageEditor(services.DialogService, Caption);
            editor.ImageChanged += (s, e) => {
                services.ChangeService.ChangeImage(controlInfo.DesignName, e.Image);
                services.ChangeService.CommitChanges();
                services.EditorsPopupService.ClosePopup();
            };
            return editor;
        }
        #endregion
    }
}
