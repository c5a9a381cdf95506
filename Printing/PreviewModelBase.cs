/*
 * Derived models supply the page through GetPageContent, plus PageCount and the IsCreating and
 * UseSimpleScrolling flags, and may override the mouse, content and loading hooks. Zoom scales the
 * page's size into PageViewWidth and PageViewHeight, and changing it raises change notices for all
 * three. RaisePropertyChanged takes the property's name from a lambda, so renaming a property
 * keeps its notices matched.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Printing {
	/// <summary>
	/// Base of the preview models: the page shown, the zoom in percent, the loading state, and the
	/// dialog and cursor services the model works through.
	/// </summary>
	public abstract class PreviewModelBase : IPreviewModel {
		double zoom = 100;
		bool isLoading;
		InputController inputController;
		/// <summary>
		/// These defaults can be replaced through the DialogService and CursorService setters.
		/// RaiseOperationError reads the property, so a replacement service takes effect there.
		/// </summary>
		IDialogService dialogService = new DialogService();
		ICursorService cursorService = new CursorService();

		public event PropertyChangedEventHandler PropertyChanged;

		public abstract bool IsCreating { get; protected set; }
		/// <summary>
		/// Every change calls OnIsLoadingChanged.
		/// </summary>
		public bool IsLoading {
			get { return isLoading; }
			set {
				// When the value is unchanged, neither PropertyChanged nor OnIsLoadingChanged
				// runs.
				if(isLoading == value)
					return;
				isLoading = value;
				RaisePropertyChanged(() => IsLoading);
				OnIsLoadingChanged();
			}
		}
		/// <summary>
		/// The content GetPageContent gives, after ProcessPageContent has seen it.
		/// </summary>
		public FrameworkElement PageContent {
			get {
				// Every read calls GetPageContent and ProcessPageContent again, so
				// ProcessPageContent may see the same element several times.
				FrameworkElement pageContent = GetPageContent();
				ProcessPageContent(pageContent);
				return pageContent;
			}
		}
		/// <summary>
		/// The page's width on screen at the current zoom.
		/// </summary>
		public double PageViewWidth {
			get {
				FrameworkElement pageContent = GetPageContent();
				// For example, with Width unset (NaN), ActualWidth 816 and zoom 150, this gives
				// 816 * 150 / 100 = 1224.
				return pageContent == null ? 0 : GetLength(pageContent.Width, pageContent.ActualWidth) * zoom / 100;
			}
		}
		public double PageViewHeight {
			get {
				FrameworkElement pageContent = GetPageContent();
				return pageContent == null ? 0 : GetLength(pageContent.Height, pageContent.ActualHeight) * zoom / 100;
			}
		}
		public double Zoom {
			get { return zoom; }
			set {
				if(zoom == value)
					return;
				zoom = value;
				RaisePropertyChanged(() => Zoom);
				// The page view sizes are computed from zoom, so their bindings must be told when
				// zoom changes.
				RaisePropertyChanged(() => PageViewWidth);
				RaisePropertyChanged(() => PageViewHeight);
			}
		}
		public abstract int PageCount { get; }
		public abstract bool UseSimpleScrolling { get; set; }
		public virtual InputController InputController {
			get {
				// Created on first use and linked to this model, so the controller passes mouse
				// input back to these Handle methods.
				if(inputController == null)
					inputController = new InputController { Model = this };
				return inputController;
			}
		}
		public virtual ICursorService CursorService {
			get { return cursorService; }
			set { cursorService = value; }
		}
		public virtual IDialogService DialogService {
			get { return dialogService; }
			set { dialogService = value; }
		}
		public virtual void HandlePreviewMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source) {
		}
		public virtual void HandlePreviewMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source) {
		}
		public virtual void HandlePreviewMouseMove(MouseEventArgs e, FrameworkElement source) {
		}
		protected abstract FrameworkElement GetPageContent();
		protected virtual void ProcessPageContent(FrameworkElement pageContent) {
		}
		protected virtual void OnIsLoadingChanged() {
		}
		protected void RaisePropertyChanged<T>(Expression<Func<T>> property) {
			// The lambda's body must be a member access such as () => Zoom, which yields "Zoom".
			// Any other body fails the cast.
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
		}
		/// <summary>
		/// Without a handler the error is shown to the user.
		/// </summary>
		protected void RaiseOperationError(Exception error, EventHandler<FaultEventArgs> handler) {
			if(handler != null)
				handler(this, new FaultEventArgs(error));
			else
				DialogService.ShowInformation(error.Message, PrintingLocalizer.GetString(PrintingStringId.PreviewCaption));
		}
		/// <summary>
		/// A NaN length means Width or Height was never set, so the laid-out size is used instead.
		/// </summary>
		static double GetLength(double length, double actualLength) {
			return double.IsNaN(length) ? actualLength : length;
		}
	}
}
