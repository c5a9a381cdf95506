// Stand-in for the outside report wizard's page view interfaces. The interfaces of pages the stand-in
// wizard does not run have no members.
using System;
using System.Collections.Generic;
using DevExpress.Data.XtraReports.DataProviders;

namespace DevExpress.Data.XtraReports.Wizard.Views {
	public interface IWelcomePageView {
	}
	public interface ISelectDataMemberPageView {
		event EventHandler SelectedDataMemberChanged;
		TableInfoName SelectedDataMemberName { get; set; }
		void FillTables(IEnumerable<TableInfo> tables);
		void FillViews(IEnumerable<TableInfo> views);
		void ShowWaitIndicator(bool visibility);
	}
	public interface ISetReportTitlePageView {
		string Title { get; set; }
	}
	public interface ISelectDataSourcePageView {
	}
	public interface ISelectColumnsPageView {
	}
	public interface IChooseReportTypePageView {
	}
	public interface IAddGroupingLevelPageView {
	}
	public interface IChooseSummaryOptionsPageView {
	}
	public interface IChooseReportLayoutPageView {
	}
	public interface IChooseReportStylePageView {
	}
	public interface ISelectLabelTypePageView {
	}
	public interface ICustomizeLabelPageView {
	}
	public interface ISelectHierarchicalDataSourceColumnsPageView {
	}
}
