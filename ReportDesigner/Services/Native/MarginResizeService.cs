using System;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
	/// <summary>
	/// Sends the page margins that a margin resizer drag gives.
	/// </summary>
	public class MarginResizeService : IMarginResizeService {
		readonly IPageContentProvider pageContentProvider;
		readonly IEditActionsInvoker editActionsInvoker;

		public MarginResizeService(IPageContentProvider pageContentProvider, IEditActionsInvoker editActionsInvoker) {
			Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
			Guard.ArgumentNotNull(editActionsInvoker, "editActionsInvoker");
			this.pageContentProvider = pageContentProvider;
			this.editActionsInvoker = editActionsInvoker;
		}

		#region IMarginResizeService Members
		/// <summary>
		/// Moving the left margin line right by change widens the left margin; moving the right one
		/// right narrows the right margin. A zero change sends nothing.
		/// </summary>
		public void ResizeMargin(Side side, double change) {
			if(change == 0d)
				return;
			Thickness margins = DesignProperties.GetPageMargins(pageContentProvider.PageContent);
			if(side == Side.Left)
				margins.Left = Math.Max(0d, margins.Left + change);
			else
				margins.Right = Math.Max(0d, margins.Right - change);
			editActionsInvoker.Invoke(new EditActionBase[] {
				new ChangeReportMarginsAction { Left = (float)margins.Left, Top = (float)margins.Top, Right = (float)margins.Right, Bottom = (float)margins.Bottom }
			});
		}
		#endregion
	}
}
