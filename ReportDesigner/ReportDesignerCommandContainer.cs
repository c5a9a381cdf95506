/*
 * Builds the designer's toolbar commands and keeps their enabled and toggled state current. The
 * constructor registers one command per ReportDesignerCommand member in a dictionary, and toolbars
 * reach them through the indexer. Move, size and layout commands send each selected control's name
 * to the change service and then commit once. Font style and alignment commands give the view
 * model's SetPropertyCore both a per-control action and a text editor action. The view model and
 * every service are resolved from the container each time they are used. Once Initialize has run,
 * any selection or page content change recomputes the font style toggles and raises
 * CanExecuteChanged on every command.
 */
namespace DevExpress.Xpf.ReportDesigner {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Data.Utils.ServiceModel;
    using DevExpress.Data.XtraReports.ServiceModel;
    using DevExpress.Utils;
    using DevExpress.Utils.IoC;
    using DevExpress.Xpf.Printing;
    using DevExpress.Xpf.ReportDesigner.Native;
    using DevExpress.Xpf.ReportDesigner.Services;
    using DevExpress.XtraReports.ServiceModel.DataContracts;

    /// <summary>
    /// Holds one command per ReportDesignerCommand member, for a toolbar to bind to through the
    /// indexer. The services and the view model are resolved from the container on each use.
    /// </summary>
    public class ReportDesignerCommandContainer {
        /// <summary>
        /// How far one move or size command shifts a coordinate on each run. The left and up
        /// commands pass -Step, so MoveLeft calls Move(name, -1, 0).
        /// </summary>
        const double Step = 1;
        /// <summary>
        /// Separate bits, so one int holds any mix of styles: bold plus underline is 1 | 4 = 5.
        /// GetFontStyle builds the value with | and the toggles test it with &amp;.
        /// </summary>
        const int BoldStyle = 1, ItalicStyle = 2, UnderlineStyle = 4;

        /// <summary>
        /// Not cached: every property below calls Resolve again on each access, so a command always
        /// uses what the container returns at the moment it runs.
        /// </summary>
        readonly IntegrityContainer container;
        /// <summary>
        /// Filled only in the constructor. Dictionary.Add throws ArgumentException if a member is
        /// registered twice.
        /// </summary>
        readonly Dictionary<ReportDesignerCommand, ICommand> commands = new Dictionary<ReportDesignerCommand, ICommand>();
        /// <summary>
        /// Keyed by style bit, so OnDesignStateChanged can recompute IsToggled for each toggle from
        /// that bit.
        /// </summary>
        readonly Dictionary<int, ToggleCommand<object>> fontStyleCommands = new Dictionary<int, ToggleCommand<object>>();

        public ReportDesignerCommandContainer(IntegrityContainer container) {
            Guard.ArgumentNotNull(container, "container");
            this.container = container;
            // Each of these loops over the selected controls, so a multi-selection moves or
            // resizes as one commit.
            AddSelectionCommand(ReportDesignerCommand.Delete, name => ChangeService.Delete(name));
            AddSelectionCommand(ReportDesignerCommand.MoveLeft, name => ChangeService.Move(name, -Step, 0));
            AddSelectionCommand(ReportDesignerCommand.MoveRight, name => ChangeService.Move(name, Step, 0));
            AddSelectionCommand(ReportDesignerCommand.MoveUp, name => ChangeService.Move(name, 0, -Step));
            AddSelectionCommand(ReportDesignerCommand.MoveDown, name => ChangeService.Move(name, 0, Step));
            AddSelectionCommand(ReportDesignerCommand.SizeLeft, name => ChangeService.Resize(name, 0, 0, -Step, 0));
            AddSelectionCommand(ReportDesignerCommand.SizeRight, name => ChangeService.Resize(name, 0, 0, Step, 0));
            AddSelectionCommand(ReportDesignerCommand.SizeUp, name => ChangeService.Resize(name, 0, 0, 0, -Step));
            AddSelectionCommand(ReportDesignerCommand.SizeDown, name => ChangeService.Resize(name, 0, 0, 0, Step));
            // The parameter is the toolbar's value. FontSize goes through Convert.ToInt32, which
            // rounds to even: 10.5 becomes 10 and 11.5 becomes 12. A string such as "10.5" throws
            // FormatException.
            Add(ReportDesignerCommand.BackColor, p => Model.BackColor = ToColor(p), HasSelection);
            Add(ReportDesignerCommand.ForeColor, p => Model.ForeColor = ToColor(p), HasSelection);
            Add(ReportDesignerCommand.FontFamilyName, p => Model.FontName = Convert.ToString(p), HasSelection);
            Add(ReportDesignerCommand.FontSize, p => Model.FontSize = Convert.ToInt32(p), HasSelection);
            AddFontStyleCommand(ReportDesignerCommand.FontBold, BoldStyle);
            AddFontStyleCommand(ReportDesignerCommand.FontItalic, ItalicStyle);
            AddFontStyleCommand(ReportDesignerCommand.FontUnderline, UnderlineStyle);
            AddTextAlignmentCommand(ReportDesignerCommand.TextAlignLeft, TextAlignment.Left);
            AddTextAlignmentCommand(ReportDesignerCommand.TextAlignCenter, TextAlignment.Center);
            AddTextAlignmentCommand(ReportDesignerCommand.TextAlignRight, TextAlignment.Right);
            AddTextAlignmentCommand(ReportDesignerCommand.TextAlignJustify, TextAlignment.Justify);
            // The layout commands send the whole selection as one action and require at least one
            // selected control.
            AddExecuteCommand<AlignLeftCommandAction>(ReportDesignerCommand.AlignLeft);
            AddExecuteCommand<AlignRightCommandAction>(ReportDesignerCommand.AlignRight);
            AddExecuteCommand<AlignVerticalCenterCommandAction>(ReportDesignerCommand.AlignVerticalCenter);
            AddExecuteCommand<AlignTopCommandAction>(ReportDesignerCommand.AlignTop);
            AddExecuteCommand<AlignBottomCommandAction>(ReportDesignerCommand.AlignBottom);
            AddExecuteCommand<AlignHorizontalCenterCommandAction>(ReportDesignerCommand.AlignHorizontalCenter);
            AddExecuteCommand<AlignInWidthCommandAction>(ReportDesignerCommand.LayoutSameWidth);
            AddExecuteCommand<AlignInHeightCommandAction>(ReportDesignerCommand.LayoutSameHeight);
            AddExecuteCommand<AlignInSizeCommandAction>(ReportDesignerCommand.LayoutSameSize);
            AddExecuteCommand<EqualSpacingHorizontallyCommandAction>(ReportDesignerCommand.LayoutEqualSpacingHorizontally);
            AddExecuteCommand<IncreaseHorizontalSpacingCommandAction>(ReportDesignerCommand.LayoutIncreaseHorizontalSpacing);
            AddExecuteCommand<DecreaseHorizontalSpacingCommandAction>(ReportDesignerCommand.LayoutDecreaseHorizontalSpacing);
            AddExecuteCommand<RemoveHorizontalSpacingCommandAction>(ReportDesignerCommand.LayoutRemoveHorizontalSpacing);
            AddExecuteCommand<EqualSpacingVerticallyCommandAction>(ReportDesignerCommand.LayoutEqualSpacingVertically);
            AddExecuteCommand<IncreaseVerticalSpacingCommandAction>(ReportDesignerCommand.LayoutIncreaseVerticalSpacing);
            AddExecuteCommand<DecreaseVerticalSpacingCommandAction>(ReportDesignerCommand.LayoutDecreaseVerticalSpacing);
            AddExecuteCommand<RemoveVerticalSpacingCommandAction>(ReportDesignerCommand.LayoutRemoveVerticalSpacing);
            AddExecuteCommand<LayoutCenterHorizontallyCommandAction>(ReportDesignerCommand.LayoutCenterHorizontally);
            AddExecuteCommand<LayoutCenterVerticallyCommandAction>(ReportDesignerCommand.LayoutCenterVertically);
            AddExecuteCommand<BringToFrontCommandAction>(ReportDesignerCommand.BringToFront);
            AddExecuteCommand<SendToBackCommandAction>(ReportDesignerCommand.SendToBack);
            // These need an open report but no selection.
            Add(ReportDesignerCommand.EditWatermark, p => container.Resolve<IWatermarkService>().Edit(null, Model.Watermark, Model.PageCount), IsReportOpened);
            Add(ReportDesignerCommand.Save, p => Model.SaveReport(), IsReportOpened);
            Add(ReportDesignerCommand.DiscardChanges, p => Model.DiscardReportChanges(), IsReportOpened);
            Add(ReportDesignerCommand.PageSetup, p => container.Resolve<IPageSettingsConfiguratorService>().Configure(Model.PageSettings), IsReportOpened);
            // Needs a service address but no open report, so the wizard can create the first
            // report.
            Add(ReportDesignerCommand.LaunchWizard, p => LaunchWizard(), p => IsIdle(p) && !string.IsNullOrEmpty(Model.ServiceUri));
            // Limited to exactly one selected control because SelectParent reads only the first
            // entry.
            Add(ReportDesignerCommand.SelectParent, p => SelectParent(), p => HasSelection(p) && SelectionService.SelectionCount == 1);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a member that the constructor did not register.
        /// </summary>
        public ICommand this[ReportDesignerCommand command] {
            get { return commands[command]; }
        }

        /// <summary>
        /// When the container cannot resolve the view model, IsIdle treats that as not idle, so
        /// every command is disabled.
        /// </summary>
        ReportDesignerViewModel Model { get { return container.Resolve<ReportDesignerViewModel>(); } }
        ISelectionService SelectionService { get { return container.Resolve<ISelectionService>(); } }
        IChangeService ChangeService { get { return container.Resolve<IChangeService>(); } }
        ITextEditService TextEditService { get { return container.Resolve<ITextEditService>(); } }

        /// <summary>
        /// Keeps the commands in step with the selection and the page content. Calling it again
        /// does not subscribe twice.
        /// </summary>
        public void Initialize() {
            SelectionService.SelectionChanged -= OnDesignStateChanged;
            SelectionService.SelectionChanged += OnDesignStateChanged;
            var pageContentProvider = container.Resolve<IPageContentProvider>();
            pageContentProvider.PageContentChanged -= OnDesignStateChanged;
            pageContentProvider.PageContentChanged += OnDesignStateChanged;
        }

        /// <summary>
        /// The cast requires every stored command to be a DelegateCommand&lt;object&gt;. This
        /// includes the ToggleCommand&lt;object&gt; instances that AddFontStyleCommand puts in the
        /// same dictionary.
        /// </summary>
        public void RaiseAllCommandsChanged() {
            foreach(ICommand command in commands.Values)
                ((DelegateCommand<object>)command).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Toggles are refreshed before CanExecuteChanged is raised, so a toolbar that re-queries
        /// sees the new pressed state and the new enabled state together.
        /// </summary>
        void OnDesignStateChanged(object sender, EventArgs e) {
            foreach(KeyValuePair<int, ToggleCommand<object>> pair in fontStyleCommands)
                pair.Value.IsToggled = Model.GetPropertyCore(false, control => (GetFontStyle(control) & pair.Key) != 0, () => (GetEditorFontStyle() & pair.Key) != 0, true);
            RaiseAllCommandsChanged();
        }

        /// <summary>
        /// Every command created here is a DelegateCommand&lt;object&gt;, which is the type
        /// RaiseAllCommandsChanged casts to.
        /// </summary>
        void Add(ReportDesignerCommand command, Action<object> execute, Func<object, bool> canExecute) {
            commands.Add(command, new DelegateCommand<object>(execute, canExecute));
        }

        /// <summary>
        /// Runs the change for each selected control and commits the changes at once.
        /// </summary>
        void AddSelectionCommand(ReportDesignerCommand command, Action<string> change) {
            // HasSelection keeps the command disabled while nothing is selected.
            Add(command, p => {
                foreach(NameDetailPathPair control in SelectionService.GetSelectedControls())
                    change(control.Name);
                ChangeService.CommitChanges();
            }, HasSelection);
        }

        /// <summary>
        /// The first selected control is the action's ControlName; the names of the other selected
        /// controls are the parameters, one each (a string[] is not a type the contract knows).
        /// </summary>
        void AddExecuteCommand<T>(ReportDesignerCommand command) where T : ExecuteCommandAction, new() {
            Add(command, p => {
                // With A, B and C selected, ControlName is "A" and Parameters is {"B", "C"}. With
                // one control selected, Parameters is empty. names[0] relies on HasSelection
                // having required at least one selected control.
                string[] names = SelectionService.GetSelectedControls().Select(x => x.Name).ToArray();
                ChangeService.ExecuteCommand(new T { ControlName = names[0], Parameters = names.Skip(1).ToArray<object>() });
                ChangeService.CommitChanges();
            }, HasSelection);
        }

        /// <summary>
        /// IsToggled shows whether the selection's font has the style; executing turns the style
        /// off where it is on, and on otherwise.
        /// </summary>
        void AddFontStyleCommand(ReportDesignerCommand command, int style) {
            // Assigned null first so the execute lambda can read and set the command's own
            // IsToggled.
            ToggleCommand<object> toggleCommand = null;
            toggleCommand = new ToggleCommand<object>(p => {
                // The direction is decided once, from the button's state, so every selected
                // control gets the same result. For example, a control at 5 (bold plus underline)
                // becomes 5 | 2 = 7 when italic is turned on, and 5 & ~1 = 4 when bold is turned
                // off.
                bool isOn = !toggleCommand.IsToggled;
                Model.SetPropertyCore((controlInfo, control) => {
                    // Controls without text editing are skipped and keep their font.
                    if(control.GetTextEditMode() == TextEditMode.Unavailable)
                        return;
                    int fontStyle = GetFontStyle(control);
                    int newFontStyle = isOn ? fontStyle | style : fontStyle & ~style;
                    // A control whose style already matches sends no change.
                    if(newFontStyle != fontStyle)
                        ChangeService.ChangeFontStyle(controlInfo.Name, newFontStyle);
                }, () => SetEditorFontStyle(style, isOn));
                // Set here so the button shows the new state at once, without waiting for a design
                // state event.
                toggleCommand.IsToggled = isOn;
            }, HasSelection);
            // The same instance goes into both dictionaries: one for toggle refresh, one for
            // lookup and CanExecute.
            fontStyleCommands.Add(style, toggleCommand);
            commands.Add(command, toggleCommand);
        }

        void AddTextAlignmentCommand(ReportDesignerCommand command, TextAlignment alignment) {
            Add(command, p => Model.SetPropertyCore((controlInfo, control) => {
                if(control.GetTextEditMode() == TextEditMode.Unavailable)
                    return;
                // A change is sent only where the alignment differs. The editor action sets
                // TextBox.TextAlignment on the text being edited.
                if(GetTextAlignment(control) != alignment)
                    ChangeService.ChangeTextAlignment(controlInfo.Name, alignment);
            }, () => TextEditService.SetPropertyValue(TextBox.TextAlignmentProperty, alignment)), HasSelection);
        }

        /// <summary>
        /// The parameter is ignored. HasSelection implies IsReportOpened, and IsReportOpened
        /// implies IsIdle, so the three conditions nest.
        /// </summary>
        bool IsIdle(object parameter) {
            return Model != null && !Model.IsLoading;
        }
        bool IsReportOpened(object parameter) {
            return IsIdle(parameter) && Model.ReportSessionId != null;
        }
        bool HasSelection(object parameter) {
            return IsReportOpened(parameter) && SelectionService.SelectionCount > 0;
        }

        /// <summary>
        /// When the wizard has made a report, the designer opens it; an error is shown.
        /// </summary>
        void LaunchWizard() {
            var launcher = container.Resolve<IReportWizardLauncherService>();
            // Unsubscribing before subscribing means repeated launches leave exactly one handler
            // on the launcher.
            launcher.Completed -= launcher_Completed;
            launcher.Completed += launcher_Completed;
            // A new wizard client is made for each launch, from the model's current ServiceUri.
            launcher.Start(new ReportWizardServiceClientFactory().CreateForReportService(Model.ServiceUri));
        }
        void launcher_Completed(object sender, ScalarOperationCompletedEventArgs<string> e) {
            // An error that TryProcessError takes, or a null or empty report name, leaves the
            // current report open.
            if(Model.TryProcessError(e) || string.IsNullOrEmpty(e.Result))
                return;
            // Only the model's ReportName changes here; the ReportDesigner control's ReportName
            // property keeps its old value.
            Model.ReportName = e.Result;
            Model.StartDesign();
        }

        void SelectParent() {
            // Index 0 is safe because CanExecute requires exactly one selected control.
            NameDetailPathPair selected = SelectionService.GetSelectedControls()[0];
            FrameworkElement control = container.Resolve<IFindControlService>().Find(selected.Name, selected.DetailPath);
            // When the control is not found or has no parent container, the selection is left
            // unchanged.
            FrameworkElement parent = control != null ? Model.GetParentContainer(control) : null;
            if(parent != null)
                SelectionService.SetSelectedControls(new[] { new NameDetailPathPair(parent.GetDesignName(), parent.GetDetailPath()) });
        }

        /// <summary>
        /// A colour comes as a Color or as a string the colour converter reads ("Red", "#FF0000").
        /// </summary>
        static Color ToColor(object value) {
            // A string the converter cannot read makes it throw, so the command's execute fails.
            return value is Color ? (Color)value : (Color)ColorConverter.ConvertFromString(Convert.ToString(value));
        }

        static int GetFontStyle(FrameworkElement control) {
            // Reads a placed control's TextElement weight and style and its TextBlock decorations,
            // then turns them into the same bit layout.
            return GetFontStyle(control.GetValue(TextElement.FontWeightProperty), control.GetValue(TextElement.FontStyleProperty), control.GetValue(TextBlock.TextDecorationsProperty));
        }
        int GetEditorFontStyle() {
            // The text editor is read through Control and TextBox properties instead, with the
            // same bit layout.
            return GetFontStyle(TextEditService.GetPropertyValue(Control.FontWeightProperty), TextEditService.GetPropertyValue(Control.FontStyleProperty), TextEditService.GetPropertyValue(TextBox.TextDecorationsProperty));
        }
        internal static int GetFontStyle(object fontWeight, object fontStyle, object textDecorations) {
            var decorations = textDecorations as TextDecorationCollection;
            // Bold means an OpenType weight of 700 or more, so SemiBold (600) is not bold and
            // ExtraBold (800) is. Any style other than Normal, including Oblique, counts as
            // italic. Any decoration located at Underline counts as underline. A value of another
            // type or null adds no bit, so Bold with Oblique and an underline gives 1 | 2 | 4 = 7.
            return (fontWeight is FontWeight && ((FontWeight)fontWeight).ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight() ? BoldStyle : 0)
                | (fontStyle is FontStyle && (FontStyle)fontStyle != FontStyles.Normal ? ItalicStyle : 0)
                | (decorations != null && decorations.Any(x => x.Location == TextDecorationLocation.Underline) ? UnderlineStyle : 0);
        }
        void SetEditorFontStyle(int style, bool isOn) {
            // Any style value that is not bold or italic is treated as underline. Turning
            // underline off sets the decorations to null, which also removes any other decoration.
            if(style == BoldStyle)
                TextEditService.SetPropertyValue(Control.FontWeightProperty, isOn ? FontWeights.Bold : FontWeights.Normal);
            else if(style == ItalicStyle)
                TextEditService.SetPropertyValue(Control.FontStyleProperty, isOn ? FontStyles.Italic : FontStyles.Normal);
            else
                TextEditService.SetPropertyValue(TextBox.TextDecorationsProperty, isOn ? TextDecorations.Underline : null);
        }

        /// <summary>
        /// A label holds its TextAlignment; other controls hold a horizontal content alignment.
        /// </summary>
        static TextAlignment GetTextAlignment(FrameworkElement control) {
            // The else branch unboxes, so a control that is not a Control must hold a
            // TextAlignment value in TextBlock.TextAlignmentProperty.
            var contentControl = control as Control;
            return contentControl != null ? TextAlignmentHelper.MapHorizontalAlignmentToTextAlignment(contentControl.HorizontalContentAlignment) : (TextAlignment)control.GetValue(TextBlock.TextAlignmentProperty);
        }
    }
}
