using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.ReportDesigner {
    /// <summary>
    /// The report designer a WPF application puts on a window: set ServiceUri and ReportName, and the
    /// report opens once the control has loaded. Model is the designer's view model.
    /// </summary>
    public partial class ReportDesigner : UserControl {
        public static readonly DependencyProperty ServiceUriProperty = DependencyProperty.Register("ServiceUri",
            typeof(string), typeof(ReportDesigner), new PropertyMetadata(null, OnNameChanged));
        public static readonly DependencyProperty ReportNameProperty = DependencyProperty.Register("ReportName",
            typeof(string), typeof(ReportDesigner), new PropertyMetadata(null, OnNameChanged));

        static void OnNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((ReportDesigner)d).StartDesignIfReady();
        }

        public string ServiceUri {
            get { return (string)GetValue(ServiceUriProperty); }
            set { SetValue(ServiceUriProperty, value); }
        }
        public string ReportName {
            get { return (string)GetValue(ReportNameProperty); }
            set { SetValue(ReportNameProperty, value); }
        }
        public ReportDesignerViewModel Model { get; private set; }

        public ReportDesigner() {
            Model = new ReportDesignerViewModel();
            Model.DialogService = new DialogService();
            Model.CursorService = new CursorService();
            InitializeComponent();
            // The model is the data context of the parts inside only, so bindings the host sets on
            // this control keep the host's data context.
            layoutRoot.DataContext = Model;
            Loaded += (s, e) => {
                Model.OnViewAttached();
                StartDesignIfReady();
            };
            Unloaded += (s, e) => Model.OnViewDetached();
        }

        /// <summary>
        /// The service reaches the model on its own, so that the wizard can make a first report.
        /// The report opens once the control is loaded and both names are set; a later change of
        /// either name opens the report it names.
        /// </summary>
        void StartDesignIfReady() {
            bool isOpened = Model.ServiceUri == ServiceUri && Model.ReportName == ReportName;
            Model.ServiceUri = ServiceUri;
            Model.CommandContainer.RaiseAllCommandsChanged();
            if(!IsLoaded || string.IsNullOrEmpty(ServiceUri) || string.IsNullOrEmpty(ReportName) || isOpened)
                return;
            Model.ReportName = ReportName;
            Model.StartDesign();
        }

        void fontSizeBox_DropDownClosed(object sender, EventArgs e) {
            fontSizeBox.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
        }

        void fontSizeBox_KeyDown(object sender, KeyEventArgs e) {
            if(e.Key == Key.Enter)
                fontSizeBox.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
        }

        void fieldList_DragFieldListNode(object sender, DragFieldListNodeEventArgs e) {
            Model.HandleDragFieldListNode(e);
        }

        void fieldList_DropFieldListNode(object sender, DragFieldListNodeEventArgs e) {
            Model.HandleDropFieldListNode(e);
        }
    }
}
