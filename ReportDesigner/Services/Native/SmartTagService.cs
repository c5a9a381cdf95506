/*
 * Shows a smart tag next to the single selected report control and an editors popup that opens
 * from it. Selection and page-content changes find the target control again, rebuild its editor
 * creators and redraw the tag. Scroll, resize and zoom changes only move the tag and the popup.
 * Every draw and move is deferred through an OnLoadedScheduler until the element it measures is
 * loaded, and every placement rect comes from CalculateAvailableRect. The shared target and
 * editorCreators fields are written in CreateEditorsAndDrawSmartTag and read later by the popup
 * setup and redraw paths.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Utils;
using DevExpress.Utils;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Drawing;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.ReportDesigner.Native;
using ContentAlignment = DevExpress.Xpf.Drawing.ContentAlignment;

namespace DevExpress.Xpf.ReportDesigner.Services.Native {
    public class SmartTagService {
        IEditorsPopup editorsPopup;
        SmartTagControl smartTagControl;
        readonly ISelectionService selectionService;
        readonly EditorsPopupViewModel editorsPopupViewModel;
        readonly IKeyboardService keyboardService;
        readonly IControlEditorCreatorFactory editorCreatorFactory;
        readonly ITopLevelVisualProvider topLevelVisualProvider;
        readonly IVisiblePageAreaProvider visiblePageAreaProvider;
        readonly ReportDesignerViewModel reportDesignerViewModel;
        readonly DrawingContainerProvider drawingContainerProvider;
        readonly IFindControlService findControlService;
        readonly IPageContentProvider pageContentProvider;
        FrameworkElement target;
        IList<IReportControlEditorCreator> editorCreators;
        readonly OnLoadedScheduler onLoadedScheduler;

        /// <summary>
        /// The setter gives each assigned popup the same shared view model, so the value must not
        /// be null.
        /// </summary>
        internal IEditorsPopup EditorsPopup {
            get { return editorsPopup; }
            set {
                editorsPopup = value;
                editorsPopup.Model = editorsPopupViewModel;
            }
        }

        /// <summary>
        /// All thirteen arguments are checked for null. The dialog, change and editors-popup
        /// services are passed only to the popup and its view model, and cursorService goes only to
        /// the tag control.
        /// </summary>
        public SmartTagService(ISelectionService selectionService, IDialogService dialogService, IChangeService changeService, IKeyboardService keyboardService, IControlEditorCreatorFactory editorCreatorFactory,
        ITopLevelVisualProvider topLevelVisualProvider, IVisiblePageAreaProvider visiblePageAreaProvider, ICursorService cursorService, IFindControlService findControlService, IPageContentProvider pageContentProvider, DrawingContainerProvider drawingContainerProvider, EditorsPopupService editorsPopupService, ReportDesignerViewModel reportDesignerViewModel) {
            Guard.ArgumentNotNull(selectionService, "selectionService");
            Guard.ArgumentNotNull(dialogService, "dialogService");
            Guard.ArgumentNotNull(changeService, "changeService");
            Guard.ArgumentNotNull(keyboardService, "keyboardService");
            Guard.ArgumentNotNull(editorCreatorFactory, "editorCreatorFactory");
            Guard.ArgumentNotNull(topLevelVisualProvider, "topLevelVisualProvider");
            Guard.ArgumentNotNull(visiblePageAreaProvider, "visiblePageAreaProvider");
            Guard.ArgumentNotNull(cursorService, "cursorService");
            Guard.ArgumentNotNull(findControlService, "findControlService");
            Guard.ArgumentNotNull(pageContentProvider, "pageContentProvider");
            Guard.ArgumentNotNull(drawingContainerProvider, "drawingContainerProvider");
            Guard.ArgumentNotNull(editorsPopupService, "editorsPopupService");
            Guard.ArgumentNotNull(reportDesignerViewModel, "reportDesignerViewModel");
            this.selectionService = selectionService;
            this.keyboardService = keyboardService;
            this.topLevelVisualProvider = topLevelVisualProvider;
            this.visiblePageAreaProvider = visiblePageAreaProvider;
            this.editorCreatorFactory = editorCreatorFactory;
            this.reportDesignerViewModel = reportDesignerViewModel;
            this.drawingContainerProvider = drawingContainerProvider;
            this.findControlService = findControlService;
            this.pageContentProvider = pageContentProvider;
            visiblePageAreaProvider.LocationChanged += visiblePageAreaChanged;
            visiblePageAreaProvider.SizeChanged += visiblePageAreaChanged;
            visiblePageAreaProvider.ZoomChanged += visiblePageAreaChanged;
            selectionService.SelectionChanged += selectionService_SelectionChanged;
            pageContentProvider.PageContentChanged += pageContentProvider_PageContentChanged;
            editorsPopupViewModel = new EditorsPopupViewModel(changeService, dialogService, editorsPopupService);
            EditorsPopup = new EditorsPopup(editorsPopupService);
            // The drawing container must be a Canvas, because the as-cast would give null and
            // adding the tag control would then fail.
            CreateSmartTagControl(drawingContainerProvider.DrawingContainer as Canvas, cursorService, topLevelVisualProvider);
            onLoadedScheduler = new OnLoadedScheduler();
        }
        void CreateSmartTagControl(Canvas drawingContainer, ICursorService cursorService, ITopLevelVisualProvider topLevelVisualProvider) {
            smartTagControl = new SmartTagControl(cursorService, topLevelVisualProvider);
            smartTagControl.SmartTagPressed += smartTagControl_SmartTagPressed;
            drawingContainer.Children.Add(smartTagControl);
            // A Z-index of 101 keeps the tag above sibling canvas children that have a lower
            // index.
            smartTagControl.SetValue(Canvas.ZIndexProperty, 101);
            // Left mouse-button presses passed on by this helper reach
            // InternalOnMouseLeftButtonDown, which closes the popup.
            PopupWindowHelper.Subscribe(smartTagControl, new MouseButtonEventHandler(InternalOnMouseLeftButtonDown));
        }
        void selectionService_SelectionChanged(object sender, EventArgs e) {
            CreateEditorsAndDrawSmartTag();
        }
        void pageContentProvider_PageContentChanged(object sender, EventArgs e) {
            CreateEditorsAndDrawSmartTag();
        }
        /// <summary>
        /// The tag is hidden first, so a tag appears only when exactly one control is selected and
        /// it has at least one editor creator.
        /// </summary>
        void CreateEditorsAndDrawSmartTag() {
            smartTagControl.Hide();
            var selection = selectionService.GetSelectedControls();
            // With zero or several selected controls the method returns here with the tag hidden,
            // and target and editorCreators keep their previous values.
            if(selection.Count != 1) return;
            target = findControlService.Find(selection[0].Name, selection[0].DetailPath);
            editorCreators = editorCreatorFactory.Create(target);
            // The count is checked after this event, so the list as the handlers leave it decides
            // whether a tag appears.
            reportDesignerViewModel.RaiseCustomizeReportControlEditor(target, editorCreators);
            if(editorCreators.Count <= 0) return;
            var drawingContainer = drawingContainerProvider.DrawingContainer;
            // The lambda reads target and Zoom when it runs, not when it is scheduled, so a later
            // selection change is drawn with the newer target.
            onLoadedScheduler.Schedule(() => smartTagControl.Draw(target, CalculateAvailableRect(drawingContainer), drawingContainer, reportDesignerViewModel.Zoom), drawingContainer);
            // An open popup is hidden and then rebound to the new target. IsOpened is read before
            // the hide, so a popup that was open is drawn again for the new target.
            bool isEditorsPopupOpened = EditorsPopup.IsOpened;
            HideEditorsPopup();
            SetupEditorsPopup();
            if(isEditorsPopupOpened) {
                DrawEditorsPopup();
            }
        }
        /// <summary>
        /// Each press toggles the popup: an open popup is hidden, and a closed one is set up and
        /// shown at the corner where the tag was drawn.
        /// </summary>
        void smartTagControl_SmartTagPressed(object sender, EventArgs e) {
            if(EditorsPopup.IsOpened) {
                HideEditorsPopup();
            }
            else {
                // Editors are closed for good with the popup, so each opening gets new ones.
                SetupEditorsPopup();
                ShowEditorsPopup(smartTagControl.TargetCornerPosition);
            }
        }
        /// <summary>
        /// LocationChanged, SizeChanged and ZoomChanged all end here. The tag is placed relative to
        /// the drawing container and the popup relative to the top-level visual, and each placement
        /// is deferred until its own element is loaded.
        /// </summary>
        void visiblePageAreaChanged(object sender, EventArgs e) {
            var drawingContainer = drawingContainerProvider.DrawingContainer;
            onLoadedScheduler.Schedule(() => smartTagControl.Redraw(target, CalculateAvailableRect(drawingContainer), drawingContainer, reportDesignerViewModel.Zoom), drawingContainer);
            var topLevelVisual = (FrameworkElement) topLevelVisualProvider.GetTopLevelVisual();
            onLoadedScheduler.Schedule(() => MoveEditorsPopup(CalculateAvailableRect(topLevelVisual)), topLevelVisual);
        }
        /// <summary>
        /// The popup follows whichever corner the tag took in its last redraw. Zoom is a
        /// percentage, so 150 is passed on as a scale of 1.5.
        /// </summary>
        void MoveEditorsPopup(Rect availableRect) {
            if(EditorsPopup == null) return;
            EditorsPopup.TargetCornerPosition = smartTagControl.TargetCornerPosition;
            EditorsPopup.TargetMargins = CalculateTargetMargins();
            EditorsPopup.MoveToTarget(availableRect, reportDesignerViewModel.Zoom / 100.0);
        }
        /// <summary>
        /// The target, the element that has keyboard focus and the top-level visual are captured at
        /// setup time, so setting up again rebinds the popup to the current state.
        /// </summary>
        void SetupEditorsPopup() {
            EditorsPopup.Target = target;
            EditorsPopup.FocusedElement = keyboardService.FocusedElement as UIElement;
            EditorsPopup.TopLevelVisualElement = topLevelVisualProvider.GetTopLevelVisual();
            editorsPopupViewModel.AssignTargetAndEditorCreators(target, editorCreators);
        }
        void DrawEditorsPopup() {
            var topLevelVisual = (FrameworkElement) topLevelVisualProvider.GetTopLevelVisual();
            onLoadedScheduler.Schedule(() => EditorsPopup.Show(CalculateAvailableRect(topLevelVisual), reportDesignerViewModel.Zoom / 100.0), topLevelVisual);
        }
        void ShowEditorsPopup(ContentAlignment smartTagPosition) {
            EditorsPopup.TargetCornerPosition = smartTagPosition;
            EditorsPopup.TargetMargins = CalculateTargetMargins();
            DrawEditorsPopup();
        }
        void HideEditorsPopup() {
           EditorsPopup.Hide();
        }
        void InternalOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Presses inside the tag return early, so SmartTagPressed alone opens and closes the
            // popup from there, and any other press closes it.
            if(e.OriginalSource is DependencyObject && LayoutHelper.IsChildElement(smartTagControl, (DependencyObject) e.OriginalSource)) return;
            HideEditorsPopup();
        }
        /// <summary>
        /// The rect starts at the page content's origin in parentElement coordinates minus the
        /// scroll location, and its size is the viewport. For example, content at (40, 30) with
        /// Location (10, 5) gives a rect starting at (30, 25).
        /// </summary>
        Rect CalculateAvailableRect(FrameworkElement parentElement) {
            var documentControl = pageContentProvider.PageContent;
            var scrollPoint = visiblePageAreaProvider.Location;
            var generalTransform = documentControl.TransformToVisual(parentElement);
            var position = generalTransform.Transform(new Point());
            return new Rect(new Point(position.X - scrollPoint.X, position.Y - scrollPoint.Y), visiblePageAreaProvider.AvailableSize);
        }
        /// <summary>
        /// Half the tag's width, as GetWidthHalf returns it, becomes the margin on the side of the
        /// tag's corner. With a value of 8, TopLeft gives (8, 0, 0, 0) and BottomRight gives (0, 0,
        /// 8, 0).
        /// </summary>
        Thickness CalculateTargetMargins() {
            var correctionX = smartTagControl.GetWidthHalf();
            if (smartTagControl.TargetCornerPosition == ContentAlignment.BottomLeft || smartTagControl.TargetCornerPosition == ContentAlignment.TopLeft) {
                return new Thickness(correctionX, 0.0, 0.0, 0.0);
            }
            return new Thickness(0.0, 0.0, correctionX, 0.0);
        }

    }
}
