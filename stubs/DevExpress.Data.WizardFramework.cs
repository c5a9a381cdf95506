// Stand-in for the outside wizard engine: a plain wizard that shows pages resolved from a container,
// one after another, in a view with Back, Next, Finish and Cancel.
using System;
using System.Collections.Generic;
using DevExpress.Utils.IoC;

namespace DevExpress.Data.WizardFramework {
	/// <summary>
	/// The frame of a wizard: shows the current page's view and reports the user's Back, Next, Finish and Cancel.
	/// </summary>
	public interface IWizardView {
		event EventHandler Back;
		event EventHandler Next;
		event EventHandler Finish;
		event EventHandler Cancel;
		void ShowPage(object pageView, bool canGoBack, bool canGoNext, bool canFinish);
	}
	/// <summary>
	/// A page presenter: Begin fills its view from the model, Commit writes the view's input back to it.
	/// </summary>
	public abstract class WizardPage {
		protected WizardPage(object view) {
			View = view;
		}
		public object View { get; private set; }
		/// <summary>
		/// The page Next goes to; null on the last page, which Finish ends.
		/// </summary>
		public abstract Type NextPageType { get; }
		/// <summary>
		/// Whether the input on the page lets the user go on.
		/// </summary>
		public virtual bool IsComplete { get { return true; } }
		public event EventHandler IsCompleteChanged;
		protected void RaiseIsCompleteChanged() {
			if(IsCompleteChanged != null)
				IsCompleteChanged(this, EventArgs.Empty);
		}
		public virtual void Begin() {
		}
		public virtual void Commit() {
		}
	}
	/// <summary>
	/// Runs the pages on the model: the container resolves each page (and, through it, the page's view
	/// and the model, which the wizard registers), Next and Back walk them, Finish raises Completed.
	/// </summary>
	public class Wizard<TModel> {
		readonly IWizardView view;
		readonly TModel model;
		readonly IntegrityContainer container;
		readonly Stack<WizardPage> previousPages = new Stack<WizardPage>();
		WizardPage currentPage;
		public event EventHandler Cancelled;
		public event EventHandler Completed;

		public Wizard(IWizardView view, TModel model, IntegrityContainer container) {
			this.view = view;
			this.model = model;
			this.container = container;
			container.RegisterInstance(model);
			view.Back += delegate {
				currentPage.Commit();
				ShowPage(previousPages.Pop());
			};
			view.Next += delegate {
				currentPage.Commit();
				previousPages.Push(currentPage);
				ShowPage(ResolvePage(currentPage.NextPageType));
			};
			view.Finish += delegate {
				currentPage.Commit();
				Raise(Completed);
			};
			view.Cancel += delegate { Raise(Cancelled); };
		}
		public void SetStartPage(Type pageType) {
			previousPages.Clear();
			ShowPage(ResolvePage(pageType));
		}
		public TModel GetResultModel() {
			return model;
		}
		WizardPage ResolvePage(Type pageType) {
			return (WizardPage)container.Resolve(pageType);
		}
		void ShowPage(WizardPage page) {
			if(currentPage != null)
				currentPage.IsCompleteChanged -= OnCurrentPageIsCompleteChanged;
			currentPage = page;
			page.IsCompleteChanged += OnCurrentPageIsCompleteChanged;
			page.Begin();
			UpdateView();
		}
		void OnCurrentPageIsCompleteChanged(object sender, EventArgs e) {
			UpdateView();
		}
		void UpdateView() {
			bool isLast = currentPage.NextPageType == null;
			view.ShowPage(currentPage.View, previousPages.Count > 0, !isLast && currentPage.IsComplete, isLast && currentPage.IsComplete);
		}
		void Raise(EventHandler handler) {
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
