/*
 * Drives a WPF report designer whose report lives in a remote service session. It holds the page
 * shown to the user, the formatting properties of the current selection and the status text, and
 * it sends edits and saves through a service client that is created on first use. StartDesign
 * clears any earlier session, subscribes to the client's completion events and requests the
 * report; the answer supplies the session id, the page XAML, the watermark and the page settings.
 * Design services come from one IntegrityContainer filled in the constructor, and they send edit
 * actions back through InvokeEditActions, which keeps at most one edit request in flight and
 * blocks page input until the XAML answer replaces the page. A save waits for that answer, and
 * OnViewAttached and OnViewDetached add and remove the selection, move and resize handlers that
 * feed the status text.
 */
namespace DevExpress.Xpf.ReportDesigner {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.ServiceModel;
    using System.Collections.Generic;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Linq;
    using DevExpress.Data.Utils.ServiceModel;
    using DevExpress.Utils;
    using DevExpress.Utils.Internal;
    using DevExpress.Utils.IoC;
    using DevExpress.Xpf.ReportDesigner.Services;
    using DevExpress.Xpf.ReportDesigner.ServiceModel;
    using DevExpress.Xpf.ReportDesigner.Services.Native;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.ServiceModel.DataContracts;
    using DevExpress.Xpf.Printing;
    using System.Windows.Input;
    using DevExpress.XtraPrinting.Native;
    using DevExpress.Xpf.Printing.Native;
    using DevExpress.Xpf.Printing.Services;
    using System.IO;
    using DevExpress.Xpf.ReportDesigner.Native;
    using DevExpress.Xpf.Core;
using System.Linq.Expressions;
using DevExpress.XtraPrinting.Drawing;
    /// <summary>
    /// Shows one editable designer page built from server XAML through the preview base class;
    /// PageCount is only ever 0 or 1.
    /// </summary>
    public class ReportDesignerViewModel : PreviewModelBase {
        /// <summary>
        /// Decorator types that ProcessPageContent resolves from DesignServices and applies to each
        /// new page, in this order.
        /// </summary>
        readonly List<Type> decoratorTypes = new List<Type>();
        /// <summary>
        /// Shared with the design services through the DrawingContainerProvider registered in
        /// InitializeServices.
        /// </summary>
        readonly Canvas drawingContainer = new Canvas();
        /// <summary>
        /// Local printing system used only for its page settings: server page data is deserialized
        /// into it, and its PageSettingsChanged events become change-service edits.
        /// </summary>
        readonly PrintingSystemBase printingSystem = new PrintingSystemBase();
        /// <summary>
        /// Replaced by the watermark service's result after an edit, and filled from the server's
        /// bytes in SetWatermark.
        /// </summary>
        WatermarkProxy watermark = new WatermarkProxy();

        /// <summary>
        /// Used to build the client the first time Client is read; it can be replaced through
        /// ServiceClientFactory.
        /// </summary>
        IReportDesignerServiceClientFactory serviceClientFactory = new ReportDesignerServiceClientFactory();
        /// <summary>
        /// Created on first use by Client and dropped in Clear, so each design session gets a new
        /// client.
        /// </summary>
        IReportDesignerServiceClient client;
        /// <summary>
        /// Size of the single control being resized. An empty Size means no resize is under way,
        /// and StatusInfoDisplayText then uses the control's actual size.
        /// </summary>
        Size newSize = new Size();
        /// <summary>
        /// Offset of a single control being moved from its position on the page. It is added to the
        /// status location until MoveCompleted resets it.
        /// </summary>
        Point locationChange = new Point();
        bool isFieldListVisible = true;

        public event EventHandler<CustomizeReportControlEditorEventArgs> CustomizeReportControlEditor;

        public event EventHandler<FaultEventArgs> StartDesignError;

        /// <summary>
        /// The order of steps matters. The watermark service is stored first because
        /// InitializeServices registers it, and the container and its registrations must exist
        /// before SubscribeEvents and the field list resolve services from it.
        /// </summary>
        internal ReportDesignerViewModel(IWatermarkService watermarkService) {
            Guard.ArgumentNotNull(watermarkService, "watermarkService");
            this.watermarkService = watermarkService;
            this.watermarkService.EditCompleted += watermarkService_EditCompleted;
            #region Initialization
            DesignServices = new IntegrityContainer();
            InitializeServices();
            // These types match registrations in InitializeServices, so Resolve(type) in
            // ProcessPageContent can build them.
            decoratorTypes.AddRange(new[] { 
                typeof(SnapGridPainterService), 
                typeof(DrawingContainerIntruder), 
                typeof(MarginsResizersPainter), 
                typeof(BandResizersPainter), 
                typeof(InsertEmptyImageControlService) 
            });
            SubscribeEvents();
            #endregion
            // CanApplyBinding is switched off, and FieldListNoneNode items are filtered out of the
            // root by FieldListControlViewModel_FilterRootNode.
            FieldListControlViewModel = new FieldListControlViewModel(DesignServices.Resolve<IFieldListService>(), DesignServices.Resolve<EditorsPopupService>()) { CanApplyBinding = false };
            FieldListControlViewModel.FilterRootNode += FieldListControlViewModel_FilterRootNode;
        }

        /// <summary>
        /// Uses a default WatermarkService.
        /// </summary>
        public ReportDesignerViewModel()
            : this(new WatermarkService()) {
        }

        ITextEditService TextEditService { get { return DesignServices.Resolve<ITextEditService>(); } }
        ISelectionService SelectionService { get { return DesignServices.Resolve<ISelectionService>(); } }
        IChangeService ChangeService { get { return DesignServices.Resolve<IChangeService>(); } }

        public string ReportName { get; set; }
        public string ServiceUri { get; set; }
        /// <summary>
        /// The designer never reports a creating state, and assignments from the base class are
        /// ignored.
        /// </summary>
        public override bool IsCreating {
            get { return false; }
            protected set { }
        }
        public IntegrityContainer DesignServices { get; internal set; }

        internal ReportSessionId ReportSessionId {
            get { return reportSessionId; }
        }

        /// <summary>
        /// Null before a design session starts and after Clear.
        /// </summary>
        public string SessionId {
            get {
                if(reportSessionId == null)
                    return null;
                return reportSessionId.Value;
            }
        }

        /// <summary>
        /// Registers the view model itself, the dialog service, the drawing canvas and the design
        /// services. The providers get delegates back into this model, so the page they see is
        /// always the current pageContent and the edits they raise go through InvokeEditActions.
        /// </summary>
        void InitializeServices() {
            DesignServices.RegisterInstance(this);
            DesignServices.RegisterInstance(DialogService);
            DesignServices.RegisterInstance(new DrawingContainerProvider(drawingContainer));
            DesignServices.RegisterType<SnapGridPainterService, SnapGridPainterService>();
            DesignServices.RegisterType<DrawingContainerIntruder, DrawingContainerIntruder>();
            DesignServices.RegisterType<MarginsResizersPainter, MarginsResizersPainter>();
            DesignServices.RegisterType<BandResizersPainter, BandResizersPainter>();
            DesignServices.RegisterType<InsertEmptyImageControlService, InsertEmptyImageControlService>();
            DesignServices.RegisterInstance<IPageContentProvider>(new PageContentProvider(GetPageContent));
            DesignServices.RegisterType<ISelectionService, SelectionService>();
            DesignServices.RegisterType<ISelectionPainter, SelectionPainter>();
            DesignServices.RegisterType<ICapturePaintService, CapturePaintService>();
            DesignServices.RegisterType<IResizeService, ResizeService>();
            DesignServices.RegisterType<IMoveService, MoveService>();
            DesignServices.RegisterType<IChangeService, ChangeService>();
            DesignServices.RegisterType<ITextEditService, TextEditService>();
            DesignServices.RegisterType<IBandResizeService, BandResizeService>();
            DesignServices.RegisterType<IMarginResizeService, MarginResizeService>();
            DesignServices.RegisterType<IKeyboardService, KeyboardService>();
            DesignServices.RegisterType<IHitTestHandler, HitTestHandler>();
            DesignServices.RegisterInstance<IEditActionsInvoker>(new EditActionsInvoker(InvokeEditActions));
            DesignServices.RegisterInstance(watermarkService);
            DesignServices.RegisterType<IControlEditorCreatorFactory, ControlEditorCreatorFactory>();
            DesignServices.RegisterType<IFieldListService, FieldListService>();
            DesignServices.RegisterType<IPageSettingsConfiguratorService, PageSettingsConfiguratorService>();
            DesignServices.RegisterType<IReportWizardLauncherService, ReportWizardLauncherService>();
            DesignServices.RegisterType<IFindControlService, FindControlService>();
            DesignServices.RegisterType<IZoomFactorProvider, ZoomFactorProvider>();
            DesignServices.RegisterType<IDragDropService, DragDropService>();
            DesignServices.RegisterType<SmartTagService, SmartTagService>();
            DesignServices.RegisterType<EditorsPopupService, EditorsPopupService>();
        }

        /// <summary>
        /// Must run after InitializeServices, which registers the content provider resolved here.
        /// </summary>
        void SubscribeEvents() {
            var contentProvider = DesignServices.Resolve<IPageContentProvider>();
            // Fires after each new page has loaded, as scheduled by SetPageContent. The handler
            // re-reads the formatting properties and the status text, then copies the page's
            // margins into PageSettings.
            contentProvider.PageContentChanged += (s, e) => {
                RaiseFontPropertiesChanged();
                RaisePropertyChanged(() => StatusInfoDisplayText);
                UpdateMargins();
            };
            printingSystem.PageSettingsChanged += printingSystem_PageSettingsChanged;
        }

        /// <summary>
        /// Reads one formatting value for bound views. It returns the default when nothing is
        /// selected, the text editor's value while text is being edited, and otherwise the value of
        /// the first selected control that can be found. With shouldIgnoreUnavailableTextEditing
        /// set, controls whose text edit mode is Unavailable are skipped. For example, FontSize
        /// returns 13 when every selected control is skipped.
        /// </summary>
        internal T GetPropertyCore<T>(T defaultValue, Func<FrameworkElement, T> getPropertyByControl, Func<T> getPropertyInEditingMode, bool shouldIgnoreUnavailableTextEditing) {
            if(SelectionService.SelectionCount == 0)
                return defaultValue;
            if(TextEditService.IsEditing)
                return getPropertyInEditingMode();
            var controlsInfo = new List<NameDetailPathPair>(SelectionService.GetSelectedControls());
            var finder = DesignServices.Resolve<IFindControlService>();
            // Only a single selection is expanded: a selected band stands for its inner controls.
            // A selection of several items is used as it is, bands included.
            if(controlsInfo.Count == 1) {
                var control = finder.Find(controlsInfo.First().Name, controlsInfo.First().DetailPath);
                if(control != null) {
                    var brickOwnerType = control.GetBrickOwnerType();
                    if(brickOwnerType == BrickOwnerType.Band && brickOwnerType.HasValue) {
                        controlsInfo.Clear();
                        controlsInfo.AddRange(finder.FindAllBandInnerControlInfo(control));
                    }
                }
            }

            // The first usable control decides the result; the values of the other selected
            // controls are not compared.
            foreach(var controlInfo in controlsInfo) {
                var selectedControl = finder.Find(controlInfo.Name, controlInfo.DetailPath);
                if(selectedControl == null)
                    continue;
                if(shouldIgnoreUnavailableTextEditing && selectedControl.GetTextEditMode() == TextEditMode.Unavailable)
                    continue;
                return getPropertyByControl(selectedControl);
            }
            return defaultValue;
        }

        /// <summary>
        /// Applies a formatting change to every selected control that can be found, using the same
        /// band expansion as GetPropertyCore, and then commits all of them with one CommitChanges.
        /// While text is being edited, only the text editor is changed and nothing is committed
        /// here.
        /// </summary>
        internal void SetPropertyCore(Action<NameDetailPathPair, FrameworkElement> setPropertyByControl, Action setPropertyInEditingMode) {
            if (TextEditService.IsEditing) {
                setPropertyInEditingMode();
                return;
            }

            var controlsInfo = new List<NameDetailPathPair>(SelectionService.GetSelectedControls());
            var finder = DesignServices.Resolve<IFindControlService>();
            if (controlsInfo.Count == 1) {
                var control = finder.Find(controlsInfo.First().Name, controlsInfo.First().DetailPath);
                if (control != null) {
                    var brickOwnerType = control.GetBrickOwnerType();
                    if (brickOwnerType == BrickOwnerType.Band && brickOwnerType.HasValue) {
                        controlsInfo.Clear();
                        controlsInfo.AddRange(finder.FindAllBandInnerControlInfo(control));
                    }
                }
            }

            foreach (var controlInfo in controlsInfo) {
                var selectedControl = finder.Find(controlInfo.Name, controlInfo.DetailPath);
                if (selectedControl == null)
                    continue;
                // The delegate decides for each control whether to change it. The font and fore
                // color setters skip controls without text editing and values that are already
                // equal.
                setPropertyByControl(controlInfo, selectedControl);
            }
            // Runs even when no control was found or changed.
            ChangeService.CommitChanges();
        }

        /// <summary>
        /// Pairs with OnViewDetached; calling it twice without a detach would subscribe each
        /// handler twice. The move and resize values are reset so that a stale offset or size from
        /// an earlier view is not shown.
        /// </summary>
        internal void OnViewAttached() {
            var selectionService = DesignServices.Resolve<ISelectionService>();
            selectionService.SelectionChanged += selectionService_SelectionChanged;

            locationChange = new Point();
            var moveService = DesignServices.Resolve<IMoveService>();
            moveService.Moving += moveService_Moving;
            moveService.MoveCompleted += moveService_MoveCompleted;

            newSize = new Size();
            IResizeService resizeService = DesignServices.Resolve<IResizeService>();
            resizeService.Resizing += resizeService_Resizing;
            resizeService.ResizeCompleted += resizeService_ResizeCompleted;

            CommandContainer.Initialize();
        }

        /// <summary>
        /// Removes exactly the handlers that OnViewAttached added; the commands and the page stay
        /// as they are.
        /// </summary>
        internal void OnViewDetached() {
            var selectionService = DesignServices.Resolve<ISelectionService>();
            selectionService.SelectionChanged -= selectionService_SelectionChanged;

            var moveService = DesignServices.Resolve<IMoveService>();
            moveService.Moving -= moveService_Moving;
            moveService.MoveCompleted -= moveService_MoveCompleted;

            IResizeService resizeService = DesignServices.Resolve<IResizeService>();
            resizeService.Resizing -= resizeService_Resizing;
            resizeService.ResizeCompleted -= resizeService_ResizeCompleted;
        }

        /// <summary>
        /// Tracks only single-control moves. The offset is the new bounds location minus the first
        /// selected loaded control's location in PageContent coordinates. For example, a control at
        /// (40, 30) whose new bounds start at (55, 25) gives an offset of (15, -5), which
        /// StatusInfoDisplayText adds to the control's location.
        /// </summary>
        void moveService_Moving(object sender, BoundsChangedEventArgs e) {
            if(e.NewBounds.Count != 1)
                return;
            var controls = GetSelectedControls();
            if(controls.Length != 0) {
                var mainControl = controls.First();
                var controlEditorLocation = mainControl.TranslatePoint(new Point(), PageContent);
                var movedControl = e.NewBounds.Keys.First();
                var location = e.NewBounds[movedControl].Location;
                locationChange = new Point() { X = location.X - controlEditorLocation.X, Y = location.Y - controlEditorLocation.Y };
            }
            RaisePropertyChanged(() => StatusInfoDisplayText);
        }

        /// <summary>
        /// A zero offset makes the next status text show the control's own location again.
        /// </summary>
        void moveService_MoveCompleted(object sender, EventArgs e) {
            locationChange = new Point();
        }

        /// <summary>
        /// Tracks only single-control resizes; the pending size is shown in the status text until
        /// ResizeCompleted clears it.
        /// </summary>
        void resizeService_Resizing(object sender, BoundsChangedEventArgs e) {
            if(e.NewBounds.Count != 1)
                return;
            var resizedControl = e.NewBounds.Keys.First();
            newSize = RectHelper.Size(e.NewBounds[resizedControl]);
            RaisePropertyChanged(() => StatusInfoDisplayText);
        }

        /// <summary>
        /// An empty Size makes the status text fall back to the control's actual size.
        /// </summary>
        void resizeService_ResizeCompleted(object sender, EventArgs e) {
            newSize = new Size();
        }

        /// <summary>
        /// Refreshes the formatting properties and the status text on every selection change. The
        /// field list follows the control only when exactly one is selected and otherwise keeps its
        /// element.
        /// </summary>
        void selectionService_SelectionChanged(object sender, EventArgs e) {
            RaiseFontPropertiesChanged();
            var selectionService = DesignServices.Resolve<ISelectionService>();
            var info = selectionService.GetSelectedControls();
            if(info.Count() == 1) {
                var controlInfo = info.FirstOrDefault();
                var finder = DesignServices.Resolve<IFindControlService>();
                // The element becomes null if the control is not found.
                FieldListControlViewModel.Element = finder.Find(controlInfo.Name, controlInfo.DetailPath);
            }
            RaisePropertyChanged(() => StatusInfoDisplayText);
        }

        /// <summary>
        /// IsLoading ends first, so a failed start also leaves the loading state. On success the
        /// session id is stored before the page is set, because later edit and save requests send
        /// it. The watermark and the page settings arrive in the same result.
        /// </summary>
        void client_StartDesignCompleted(object sender, ScalarOperationCompletedEventArgs<ReportDesignerPage> e) {
            IsLoading = false;
            if(e.Error != null) {
                // StartDesignError handlers receive the error through RaiseOperationError, and no
                // session id is stored.
                RaiseOperationError(e.Error, StartDesignError);
                return;
            }
            var smartTagService = DesignServices.Resolve<SmartTagService>();
            reportSessionId = e.Result.ReportSessionId;
            SetPageContent(e.Result.Xaml);
            SetWatermark(e.Result.Watermark);
            SetPageData(e.Result.PageData);
            FieldListControlViewModel.LoadDataSources();
        }

        /// <summary>
        /// Set while an edit request is in flight. Actions that arrive in the meantime are dropped,
        /// not queued.
        /// </summary>
        bool ignoreInvokeEditActions = false;
        /// <summary>
        /// Set by SaveReport when it has to wait for an edit answer; the edit completion then runs
        /// the save.
        /// </summary>
        bool isSavePending;
        /// <summary>
        /// Called by design services through the IEditActionsInvoker registered in
        /// InitializeServices. The page takes no mouse input until the answer arrives and the
        /// server's XAML replaces it.
        /// </summary>
        void InvokeEditActions(EditActionBase[] actions) {
            if (!ignoreInvokeEditActions) {
                PageContent.IsHitTestVisible = false;
                ignoreInvokeEditActions = true;
                Client.InvokeReportEditingAsync(reportSessionId, actions, null);
            }
        }

        void Client_InvokeReportEditingCompleted(object sender, ScalarOperationCompletedEventArgs<string> e) {
            // The flag is cleared after a failure too, so that one failed edit does not block every
            // later one. On success the returned XAML replaces the page; else the page takes input again.
            ignoreInvokeEditActions = false;
            if(!TryProcessError(e))
                SetPageContent(e.Result);
            else
                PageContent.IsHitTestVisible = true;
            // Runs a save that SaveReport deferred. The flag is now cleared, so that call sends
            // the request.
            if(isSavePending)
                SaveReport();
        }

        /// <summary>
        /// Returns true when the result must not be used. A cancelled call is dropped without a
        /// message, and a failed one shows its message in a dialog.
        /// </summary>
        internal bool TryProcessError(AsyncCompletedEventArgs e) {
            if(e.Cancelled)
                return true;
            if(e.Error != null) {
                DialogService.ShowInformation(e.Error.Message, PrintingLocalizer.GetString(PrintingStringId.PreviewCaption));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read through the PageContentProvider delegate registered in InitializeServices.
        /// </summary>
        protected override FrameworkElement GetPageContent() {
            return pageContent;
        }
        
        /// <summary>
        /// Decorates each page element once. The attached IsDecorated flag is set at once, so a
        /// repeated call before the element loads schedules nothing more. The decorators are
        /// scheduled with OnLoadedScheduler on the element and run in the order of decoratorTypes.
        /// </summary>
        protected override void ProcessPageContent(FrameworkElement pageContent) {
            if(pageContent == null)
                return;
            if(!PageContentProvider.GetIsDecorated(pageContent)) {
                new OnLoadedScheduler().Schedule(() => {
                    foreach(Type type in decoratorTypes) {
                        var decorator = (IPageContentDecorator)DesignServices.Resolve(type);
                        decorator.Decorate(pageContent);
                    }
                }, pageContent);
                PageContentProvider.SetIsDecorated(pageContent, true);
            }
        }

        /// <summary>
        /// Parses the service's XAML into an element and shows it.
        /// </summary>
        void SetPageContent(string xaml) {
            SetPageContent(LoadFromXaml(xaml));
        }

        /// <summary>
        /// Replaces the page. The first page raises PageCount from 0 to 1, and later pages keep it
        /// at 1. The find service's hot areas are invalidated for the new element, and
        /// PageContentChanged is raised through OnLoadedScheduler so its handlers see the loaded
        /// page.
        /// </summary>
        internal void SetPageContent(FrameworkElement pageContent) {
            this.pageContent = pageContent;
            if(PageCount == 0) {
                pageCount = 1;
                RaisePropertyChanged(() => PageCount);
            }
            RaisePropertyChanged(() => PageContent);
            RaisePropertyChanged(()=>PageViewWidth);
            RaisePropertyChanged(()=>PageViewHeight);
            DesignServices.Resolve<IFindControlService>().InvalidateHotAreas();
            new OnLoadedScheduler().Schedule(() => {
                DesignServices.Resolve<IPageContentProvider>().RaisePageContentChanged();
            }, pageContent);
        }

        FrameworkElement LoadFromXaml(string xaml) {
            return XamlReaderHelper.Load(xaml);
        }


        public virtual IEnumerable<string> FontNames { get { return FontManager.GetFontFamilyNames(); } }
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsFieldListVisible {
            get { return isFieldListVisible; }
            set {
                if(isFieldListVisible == value)
                    return;
                isFieldListVisible = value;
                RaisePropertyChanged<bool>(() => IsFieldListVisible);
            }
        }
        
        /// <summary>
        /// Shows Arial when nothing is selected. Controls that cannot edit text are skipped both
        /// when reading and when writing. While text is being edited, the editor's FontFamily is
        /// read and set directly.
        /// </summary>
        public string FontName {
            get { return GetPropertyCore("Arial", control => control.GetFontFamilyName(), 
                () => ((FontFamily)TextEditService.GetPropertyValue(Control.FontFamilyProperty)).Source, true); }
            set {
                var newFontFamilyName = value;
                SetPropertyCore((controlInfo, control) => {
                    if(control.GetTextEditMode() == TextEditMode.Unavailable)
                        return;
                    var fontFamilyName = control.GetFontFamilyName();
                    if(fontFamilyName != newFontFamilyName)
                        ChangeService.ChangeFontFamily(controlInfo.Name, newFontFamilyName);
                },
                () => {
                    TextEditService.SetPropertyValue(Control.FontFamilyProperty, new FontFamily(newFontFamilyName));
                });
            }
        }

        public virtual IEnumerable<int> FontSizes { get { return FontManager.GetPredefinedFontSizes(); } }
        /// <summary>
        /// Shows 13 when nothing is selected. Convert.ToInt32 rounds a fractional size to the
        /// nearest integer with ties to even, so 10.5 reads as 10 and 11.5 as 12. The setter
        /// ignores values below 1.
        /// </summary>
        public int FontSize {
            get { return GetPropertyCore(13, element => Convert.ToInt32(element.GetFontSize()),
                () => Convert.ToInt32(TextEditService.GetPropertyValue(Control.FontSizeProperty)), true); }
            set {
                var newFontSize = value;
                if(newFontSize < 1)
                    return;
                SetPropertyCore((controlInfo, control) => {
                    if(control.GetTextEditMode() == TextEditMode.Unavailable)
                        return;
                    var fontSize = control.GetFontSize();
                    if(fontSize != newFontSize)
                        ChangeService.ChangeFontSize(controlInfo.Name, newFontSize);
                },
                () => {
                    TextEditService.SetPropertyValue(Control.FontSizeProperty, Convert.ToDouble(newFontSize));
                });
            }
        }

        /// <summary>
        /// Shows White when nothing is selected. Unlike the text properties, the back color is read
        /// from and applied to controls without text editing too. While text is being edited, the
        /// cast expects the editor's Background to be a SolidColorBrush.
        /// </summary>
        public Color BackColor {
            get { return GetPropertyCore(Colors.White, control => control.GetBackColor(), 
                () => ((SolidColorBrush)TextEditService.GetPropertyValue(Control.BackgroundProperty)).Color, false); }
            set {
                var newBackColor = value;
                SetPropertyCore((controlInfo, control) => {
                    var backColor = control.GetBackColor();
                    if(backColor != newBackColor)
                        ChangeService.ChangeBackColor(controlInfo.Name, newBackColor);
                },
                () => {
                    TextEditService.SetPropertyValue(Control.BackgroundProperty, new SolidColorBrush(newBackColor));
                }); 
            }
        }

        /// <summary>
        /// Shows Black when nothing is selected; as with FontName, controls without text editing
        /// are skipped.
        /// </summary>
        public Color ForeColor {
            get { return GetPropertyCore(Colors.Black, control => control.GetForeColor(),
                () => ((SolidColorBrush)TextEditService.GetPropertyValue(Control.ForegroundProperty)).Color, true); }
            set {
                var newForeColor = value;
                SetPropertyCore((controlInfo, control) => {
                    if(control.GetTextEditMode() == TextEditMode.Unavailable)
                        return;
                    var foreColor = control.GetForeColor();
                    if(foreColor != newForeColor)
                        ChangeService.ChangeForeColor(controlInfo.Name, newForeColor);
                },
                () => {
                    TextEditService.SetPropertyValue(Control.ForegroundProperty, new SolidColorBrush(newForeColor));
                }); 
            }
        }

        FieldListControlViewModel fieldListControlViewModel;
        public FieldListControlViewModel FieldListControlViewModel { 
            get { return fieldListControlViewModel; }
            private set {
                fieldListControlViewModel = value;
                RaisePropertyChanged(() => FieldListControlViewModel);
            }
        }

        ReportDesignerCommandContainer commandContainer;
        ReportSessionId reportSessionId;
        FrameworkElement pageContent;
        /// <summary>
        /// Built on first use with DesignServices. OnViewAttached initializes it and
        /// OnIsLoadingChanged refreshes its commands.
        /// </summary>
        public virtual ReportDesignerCommandContainer CommandContainer {
            get {
                if(commandContainer == null)
                    commandContainer = new ReportDesignerCommandContainer(DesignServices);
                return commandContainer;
            }
        }

        /// <summary>
        /// A null factory is rejected. The factory is used only when Client creates a client, so a
        /// new factory takes effect after Clear drops the current client.
        /// </summary>
        public IReportDesignerServiceClientFactory ServiceClientFactory {
            get { return serviceClientFactory; }
            set {
                Guard.ArgumentNotNull(value, "ServiceClientFactory");
                serviceClientFactory = value;
            }
        }

        /// <summary>
        /// Created on first use with ServiceUri as the endpoint, or with a null endpoint when no
        /// URI is set, and kept until Clear.
        /// </summary>
        internal IReportDesignerServiceClient Client {
            get {
                if(client == null) {
                    EndpointAddress endpointAddress = ServiceUri != null ? new EndpointAddress(ServiceUri) : null;
                    client = ServiceClientFactory.Create(endpointAddress);
                }
                return client;
            }
        }
        int pageCount;

        /// <summary>
        /// Shows the location and size of the single selected control, rounded to integers. The
        /// text is empty while loading, before the page has loaded, for any selection count other
        /// than one, when the control is not found or not loaded, and for bands. For example, a
        /// control at (12, 8) in its container, moved by an offset of (5, 0) and not resized, shows
        /// 17, 8 and its actual width and height.
        /// </summary>
        public string StatusInfoDisplayText {
            get {
                if(IsCreating || IsLoading || PageContent == null || !PageContent.IsReallyLoaded() || SelectionService.SelectionCount != 1)
                    return string.Empty;
                var controls = GetSelectedControls();
                if(controls.Length == 0)
                    return string.Empty;
                var control = controls.First();
                var type = control.GetBrickOwnerType();
                if(type.HasValue && type.Value == BrickOwnerType.Band)
                    return string.Empty;
                // The location is measured from the nearest container ancestor, not from the page.
                var container = GetParentContainer(control);
                var location = control.TranslatePoint(new Point(), container);
                // An empty Size means no resize is in progress.
                var size = newSize.Equals(new Size()) ? new Size(control.ActualWidth, control.ActualHeight) : newSize;
                return string.Format(ReportDesignerLocalizer.GetString(ReportDesignerStringId.StatusInfoDisplayText), 
                    Convert.ToInt32((location.X + locationChange.X)), Convert.ToInt32((location.Y + locationChange.Y)), Convert.ToInt32(size.Width), Convert.ToInt32(size.Height));
            }
        }

        internal WatermarkProxy Watermark { get { return watermark; } }

        /// <summary>
        /// Page settings of the local printing system, filled from the server's page data.
        /// </summary>
        internal XtraPageSettingsBase PageSettings {
            get { return printingSystem == null ? null : printingSystem.PageSettings; }
        }

        readonly IWatermarkService watermarkService;
        /// <summary>
        /// Only an assigned watermark replaces the proxy and is sent as a change with its own
        /// commit; other completions leave the watermark as it is.
        /// </summary>
        void watermarkService_EditCompleted(object sender, WatermarkServiceEventArgs e) {
            if(e.IsWatermarkAssigned) {
                watermark = e.Watermark;
                var service = DesignServices.Resolve<IChangeService>();
                service.AssignWatermark(watermark);
                service.CommitChanges();
            }
        }

        /// <summary>
        /// A null array keeps the current watermark.
        /// </summary>
        void SetWatermark(byte[] watermarkArray) {
            if(watermarkArray == null)
                return;
            using(var stream = new MemoryStream(watermarkArray))
                Watermark.RestoreFromStream(stream);
        }

        /// <summary>
        /// The handler is removed while the server's settings load, so loading them is not sent
        /// back as a change. A null array keeps the current settings.
        /// </summary>
        void SetPageData(byte[] serializedPageData) {
            if(serializedPageData == null)
                return;
            printingSystem.PageSettingsChanged -= printingSystem_PageSettingsChanged;
            Printing.Native.Helper.DeserializePageSettings(PageSettings, serializedPageData);
            printingSystem.PageSettingsChanged += printingSystem_PageSettingsChanged;
        }

        /// <summary>
        /// Copies the four margins of the shown page into PageSettings one at a time.
        /// </summary>
        void UpdateMargins() {
            MarginsF margins = PageContent.GetPageMargins();
            PageSettings.MarginsF.Left = margins.Left;
            PageSettings.MarginsF.Top = margins.Top;
            PageSettings.MarginsF.Right = margins.Right;
            PageSettings.MarginsF.Bottom = margins.Bottom;
        }

        /// <summary>
        /// Hides FieldListNoneNode items at the root of the field list.
        /// </summary>
        void FieldListControlViewModel_FilterRootNode(object sender, FilterEventArgs e) {
            e.Accepted = !(e.Item is FieldListNoneNode);
        }

        /// <summary>
        /// Sends the complete page settings as one change and commits it at once.
        /// </summary>
        void printingSystem_PageSettingsChanged(object sender, EventArgs e) {
            var changeService = DesignServices.Resolve<IChangeService>();
            changeService.ChangePageSettings(PageSettings);
            changeService.CommitChanges();
        }

        /// <summary>
        /// Stays 0 until the first page is set, then becomes 1.
        /// </summary>
        public override int PageCount {
            get { return pageCount; }
        }

        /// <summary>
        /// The designer always uses simple scrolling, and assigning this property throws
        /// NotSupportedException.
        /// </summary>
        public override bool UseSimpleScrolling {
            get { return true; }
            set { throw new NotSupportedException(); }
        }

        InputController inputController;
        /// <summary>
        /// Created once and bound to this model, so input from the preview view reaches the
        /// designer.
        /// </summary>
        public override InputController InputController {
            get {
                if(inputController == null) {
                    inputController = new DesignerPreviewInputController { Model = this };
                }
                return inputController;
            }
        }
        /// <summary>
        /// Both services live in DesignServices, so assigning one replaces the instance that the
        /// design services resolve.
        /// </summary>
        public override ICursorService CursorService {
            get { return DesignServices.Resolve<ICursorService>(); }
            set { DesignServices.RegisterInstance(value); }
        }
        public override IDialogService DialogService {
            get {  return DesignServices.Resolve<IDialogService>(); }
            set { DesignServices.RegisterInstance(value); }
        }

        IHitTestHandler HitTestHandler { get { return DesignServices.Resolve<IHitTestHandler>(); } }
        
        IDragDropService DragDropService { get { return DesignServices.Resolve<IDragDropService>(); } }

        /// <summary>
        /// Starts a new design session; ServiceUri and ReportName must both be set, or
        /// InvalidOperationException is thrown. Clear ends any earlier session and drops its
        /// client, so the handlers below attach to a fresh client and late answers for the old
        /// session do not reach this model. StartDesignCompleted is subscribed before the request
        /// is sent.
        /// </summary>
        public void StartDesign() {
            if(string.IsNullOrEmpty(ServiceUri))
                throw new InvalidOperationException("Can't create a document because ServiceUri is not set.");
            if(string.IsNullOrEmpty(ReportName))
                throw new InvalidOperationException("Can't create a document because ReportName is not set.");
            Clear();
            Client.StartDesignCompleted += client_StartDesignCompleted;
            Client.StartDesignAsync(ReportName, this);
            Client.InvokeReportEditingCompleted += Client_InvokeReportEditingCompleted;

            Client.SaveReportCompleted += Client_SaveReportCompleted;

            IsLoading = true;
        }

        public void Clear() {
            // An open text edit belongs to the report that is left: it goes without sending anything.
            TextEditService.EndEditing(false);
            // A save that is waiting for an edit answer is dropped together with the session.
            isSavePending = false;
            // The server is asked to clear a session only when one was started.
            if (reportSessionId != null) {
                Client.ClearReportAsync(reportSessionId, null);
                reportSessionId = null;
            }
            // The handlers are removed before closing so that completions from the old client are
            // ignored.
            if(client != null) {
                Client.StartDesignCompleted -= client_StartDesignCompleted;
                Client.InvokeReportEditingCompleted -= Client_InvokeReportEditingCompleted;
                Client.SaveReportCompleted -= Client_SaveReportCompleted;
                Client.CloseAsync();
                client = null;
                // An edit still in flight on the closed client never completes, so it blocks no later edit.
                ignoreInvokeEditActions = false;
            }
        }

        /// <summary>
        /// All three mouse handlers forward to the IHitTestHandler resolved from DesignServices.
        /// </summary>
        public override void HandlePreviewMouseLeftButtonDown(MouseButtonEventArgs e, FrameworkElement source) {
            HitTestHandler.HandleMouseLeftButtonDown(e, source);
        }

        public override void HandlePreviewMouseLeftButtonUp(MouseButtonEventArgs e, FrameworkElement source) {
            HitTestHandler.HandleMouseLeftButtonUp(e, source);
        }

        public override void HandlePreviewMouseMove(MouseEventArgs e, FrameworkElement source) {
            HitTestHandler.HandleMouseMove(e, source);
        }

        /// <summary>
        /// Field list drags and drops go to the IDragDropService resolved from DesignServices.
        /// </summary>
        public void HandleDragFieldListNode(DragFieldListNodeEventArgs e) {
            DragDropService.HandleDragFieldListNode(e);
        }

        public void HandleDropFieldListNode(DragFieldListNodeEventArgs e) {
            DragDropService.HandleDropFieldListNode(e);
        }

        /// <summary>
        /// Handlers may change the editorCreators list before it is used.
        /// </summary>
        internal void RaiseCustomizeReportControlEditor(FrameworkElement target, IList<IReportControlEditorCreator> editorCreators) {
            if(CustomizeReportControlEditor != null)
                CustomizeReportControlEditor(this, new CustomizeReportControlEditorEventArgs(target, editorCreators));
        }

        /// <summary>
        /// Ends the loading state that SaveReport began, whether or not the save failed; a failure
        /// shows a dialog.
        /// </summary>
        void Client_SaveReportCompleted(object sender, AsyncCompletedEventArgs e) {
            TryProcessError(e);
            IsLoading = false;
        }

        /// <summary>
        /// An open text edit is sent first. While an edit is in flight, the save waits for its
        /// answer, so that the saved report holds it.
        /// </summary>
        internal void SaveReport() {
            TextEditService.EndEditing(true);
            // Read after EndEditing, so an edit that EndEditing has just sent makes the save wait
            // for that edit's answer in Client_InvokeReportEditingCompleted.
            isSavePending = ignoreInvokeEditActions;
            if(!isSavePending)
                Client.SaveReportAsync(reportSessionId, null);
            // Set even when the save is deferred, so the loading state also covers the wait for
            // the edit answer.
            IsLoading = true;
        }

        /// <summary>
        /// Restarts the session through StartDesign, which requests the report again. Clear drops
        /// the current session and any deferred save.
        /// </summary>
        internal void DiscardReportChanges() {
            StartDesign();
        }

        /// <summary>
        /// Resolves the selection to elements and leaves out names that are not found and controls
        /// that are not yet loaded, so the array can be shorter than the selection.
        /// </summary>
        FrameworkElement[] GetSelectedControls() {
            var controlInfos = SelectionService.GetSelectedControls();
            var controls = new List<FrameworkElement>();
            foreach(var controlInfo in controlInfos) {
                var control = DesignServices.Resolve<IFindControlService>().Find(controlInfo.Name, controlInfo.DetailPath);
                if(control != null && control.IsReallyLoaded())
                    controls.Add(control);
            }
            return controls.ToArray();
        }

        /// <summary>
        /// Walks the layout or visual parents to the nearest element, other than the child itself,
        /// whose brick owner type is a container.
        /// </summary>
        internal FrameworkElement GetParentContainer(FrameworkElement child) {
            FrameworkElement parent = (FrameworkElement)Core.Native.LayoutHelper.FindLayoutOrVisualParentObject(child, element => {
                var type = element.GetBrickOwnerType();
                return !ReferenceEquals(child, element) && type.HasValue && BrickOwnerTypeHelper.IsContainer(type.Value);
            });
            return parent;
        }

        /// <summary>
        /// Commands are refreshed on every loading change, because loading begins and ends around
        /// start and save requests.
        /// </summary>
        protected override void OnIsLoadingChanged() {
            base.OnIsLoadingChanged();
            CommandContainer.RaiseAllCommandsChanged();
        }

        /// <summary>
        /// The getters read from the current selection, so raising these events is enough for bound
        /// views to show fresh values.
        /// </summary>
        void RaiseFontPropertiesChanged() {
            RaisePropertyChanged(() => FontName);
            RaisePropertyChanged(() => FontSize);
            RaisePropertyChanged(() => BackColor);
            RaisePropertyChanged(() => ForeColor);
        }
    }
}
