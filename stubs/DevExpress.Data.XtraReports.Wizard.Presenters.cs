// Stand-in for the outside report wizard's page presenters. The stand-in wizard runs Welcome, then the
// data member page, then the title page; the other presenters exist only to be registered.
using System;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.WizardFramework;
using DevExpress.Data.XtraReports.Wizard.Views;

namespace DevExpress.Data.XtraReports.Wizard.Presenters {
	public class WelcomePage : WizardPage {
		public WelcomePage(IWelcomePageView view)
			: base(view) {
		}
		public override Type NextPageType { get { return typeof(SelectDataMemberPage); } }
	}
	/// <summary>
	/// Fills its view with the tables and views the pick manager lists, and puts the chosen one into the model.
	/// </summary>
	public class SelectDataMemberPage : WizardPage {
		readonly ISelectDataMemberPageView view;
		readonly ReportModel model;
		readonly PickManagerBase pickManager;
		public SelectDataMemberPage(ISelectDataMemberPageView view, ReportModel model, PickManagerBase pickManager)
			: base(view) {
			this.view = view;
			this.model = model;
			this.pickManager = pickManager;
			view.SelectedDataMemberChanged += delegate { RaiseIsCompleteChanged(); };
		}
		public override Type NextPageType { get { return typeof(SetReportTitlePage); } }
		public override bool IsComplete { get { return view.SelectedDataMemberName != null; } }
		public override void Begin() {
			view.ShowWaitIndicator(true);
			pickManager.GetDataMembers((tables, views) => {
				view.FillTables(tables);
				view.FillViews(views);
				// The view can select only a name it was filled with.
				if(tables.Concat(views).Any(x => x.Name.Equals(model.DataMemberName)))
					view.SelectedDataMemberName = model.DataMemberName;
				view.ShowWaitIndicator(false);
			});
		}
		public override void Commit() {
			model.DataMemberName = view.SelectedDataMemberName;
		}
	}
	public class SetReportTitlePage : WizardPage {
		readonly ISetReportTitlePageView view;
		readonly ReportModel model;
		public SetReportTitlePage(ISetReportTitlePageView view, ReportModel model)
			: base(view) {
			this.view = view;
			this.model = model;
		}
		public override Type NextPageType { get { return null; } }
		public override void Begin() {
			view.Title = model.Title;
		}
		public override void Commit() {
			model.Title = view.Title;
		}
	}
	public class SelectDataSourcePage {
	}
	public class SelectColumnsPage {
	}
	public class ChooseReportTypePage {
	}
	public class AddGroupingLevelPage {
	}
	public class ChooseSummaryOptionsPage {
	}
	public class ChooseReportLayoutPage {
	}
	public class ChooseReportStylePage {
	}
	public class SelectLabelTypePage {
	}
	public class CustomizeLabelPage {
	}
	public class SelectHierarchicalDataSourceColumnsPage {
	}
}
