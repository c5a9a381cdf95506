using System;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Printing.Services {
	public class WatermarkServiceEventArgs : EventArgs {
		/// <summary>
		/// True when the user accepted the dialog; Watermark is then the edited watermark.
		/// </summary>
		public bool IsWatermarkAssigned { get; private set; }
		public WatermarkProxy Watermark { get; private set; }
		public WatermarkServiceEventArgs(bool isWatermarkAssigned, WatermarkProxy watermark) {
			IsWatermarkAssigned = isWatermarkAssigned;
			Watermark = watermark;
		}
	}
}
