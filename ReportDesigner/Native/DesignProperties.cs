using System.Windows;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Attached design values of the page content (the page XAML the report service sends).
	/// <para>Report format. A report is the file &lt;ReportName&gt;.xaml in the service's reports folder, exactly the page
	/// XAML that StartDesign returns, beside schema.xml, the schema of its data source:
	/// &lt;DataSources&gt;&lt;DataSource Id="..." DisplayName="..."&gt;&lt;Table Name="..." IsView="false"&gt;&lt;Field Name="..."
	/// Specifics="String"/&gt;...&lt;/Table&gt;...&lt;/DataSource&gt;&lt;/DataSources&gt; (Specifics are TypeSpecifics names).</para>
	/// <para>Page XAML: a Canvas root, Width/Height = the page size in px at 96 dpi, with
	/// xmlns:d="clr-namespace:DevExpress.Xpf.ReportDesigner.Native;assembly=ReportDesigner" and the page values
	/// d:DesignProperties.BrickOwnerType="Report", .PageMargins (left,top,right,bottom in px), .TopMarginOffset and
	/// .BottomMarginOffset. Bands are Canvas children (BrickOwnerType Band) at Canvas.Left/Top, with Width/Height,
	/// holding their controls at Canvas.Left/Top. A label is a TextBlock (BrickOwnerType Label, TextEditMode Inplace;
	/// Text, FontFamily, FontSize, FontWeight, FontStyle, TextDecorations, Foreground, Background, TextAlignment);
	/// a picture is a Border (BrickOwnerType Control, HasImage True/False, an Image child when it has one).
	/// Every report element carries .Name and .DetailPath, and where they apply .XRControlTypeName,
	/// .CanXRBindOnClient, .IsImageEditable and .XRBinding ("dataSourceId;dataMember").</para>
	/// </summary>
	public static class DesignProperties {
		public static readonly DependencyProperty NameProperty = RegisterAttached<string>("Name", null);
		public static readonly DependencyProperty DetailPathProperty = RegisterAttached<string>("DetailPath", null);
		public static readonly DependencyProperty XRControlTypeNameProperty = RegisterAttached<string>("XRControlTypeName", null);
		public static readonly DependencyProperty XRControlCustomPropertiesProperty = RegisterAttached<string>("XRControlCustomProperties", null);
		public static readonly DependencyProperty XRBindingProperty = RegisterAttached<string>("XRBinding", null);
		public static readonly DependencyProperty CanXRBindOnClientProperty = RegisterAttached<bool>("CanXRBindOnClient", false);
		public static readonly DependencyProperty IsImageEditableProperty = RegisterAttached<bool>("IsImageEditable", false);
		public static readonly DependencyProperty HasImageProperty = RegisterAttached<bool?>("HasImage", null);
		public static readonly DependencyProperty BrickOwnerTypeProperty = RegisterAttached<BrickOwnerType?>("BrickOwnerType", null);
		public static readonly DependencyProperty TextEditModeProperty = RegisterAttached<TextEditMode>("TextEditMode", TextEditMode.Unavailable);
		public static readonly DependencyProperty PageMarginsProperty = RegisterAttached<Thickness>("PageMargins", new Thickness());
		public static readonly DependencyProperty TopMarginOffsetProperty = RegisterAttached<double>("TopMarginOffset", 0d);
		public static readonly DependencyProperty BottomMarginOffsetProperty = RegisterAttached<double>("BottomMarginOffset", 0d);
		/// <summary>
		/// Page value: true when the report measures in centimetres (the rulers follow it), false for inches.
		/// </summary>
		public static readonly DependencyProperty IsMetricProperty = RegisterAttached<bool>("IsMetric", false);

		static DependencyProperty RegisterAttached<T>(string name, T defaultValue) {
			return DependencyProperty.RegisterAttached(name, typeof(T), typeof(DesignProperties), new PropertyMetadata(defaultValue));
		}

		public static string GetName(DependencyObject obj) { return (string)obj.GetValue(NameProperty); }
		public static void SetName(DependencyObject obj, string value) { obj.SetValue(NameProperty, value); }
		public static string GetDetailPath(DependencyObject obj) { return (string)obj.GetValue(DetailPathProperty); }
		public static void SetDetailPath(DependencyObject obj, string value) { obj.SetValue(DetailPathProperty, value); }
		public static string GetXRControlTypeName(DependencyObject obj) { return (string)obj.GetValue(XRControlTypeNameProperty); }
		public static void SetXRControlTypeName(DependencyObject obj, string value) { obj.SetValue(XRControlTypeNameProperty, value); }
		public static string GetXRControlCustomProperties(DependencyObject obj) { return (string)obj.GetValue(XRControlCustomPropertiesProperty); }
		public static void SetXRControlCustomProperties(DependencyObject obj, string value) { obj.SetValue(XRControlCustomPropertiesProperty, value); }
		public static string GetXRBinding(DependencyObject obj) { return (string)obj.GetValue(XRBindingProperty); }
		public static void SetXRBinding(DependencyObject obj, string value) { obj.SetValue(XRBindingProperty, value); }
		public static bool GetCanXRBindOnClient(DependencyObject obj) { return (bool)obj.GetValue(CanXRBindOnClientProperty); }
		public static void SetCanXRBindOnClient(DependencyObject obj, bool value) { obj.SetValue(CanXRBindOnClientProperty, value); }
		public static bool GetIsImageEditable(DependencyObject obj) { return (bool)obj.GetValue(IsImageEditableProperty); }
		public static void SetIsImageEditable(DependencyObject obj, bool value) { obj.SetValue(IsImageEditableProperty, value); }
		public static bool? GetHasImage(DependencyObject obj) { return (bool?)obj.GetValue(HasImageProperty); }
		public static void SetHasImage(DependencyObject obj, bool? value) { obj.SetValue(HasImageProperty, value); }
		/// <summary>
		/// Also serves as an extension method, so both call styles read the same value.
		/// </summary>
		public static BrickOwnerType? GetBrickOwnerType(this DependencyObject obj) { return (BrickOwnerType?)obj.GetValue(BrickOwnerTypeProperty); }
		public static void SetBrickOwnerType(DependencyObject obj, BrickOwnerType? value) { obj.SetValue(BrickOwnerTypeProperty, value); }
		public static TextEditMode GetTextEditMode(DependencyObject obj) { return (TextEditMode)obj.GetValue(TextEditModeProperty); }
		public static void SetTextEditMode(DependencyObject obj, TextEditMode value) { obj.SetValue(TextEditModeProperty, value); }
		public static Thickness GetPageMargins(DependencyObject obj) { return (Thickness)obj.GetValue(PageMarginsProperty); }
		public static void SetPageMargins(DependencyObject obj, Thickness value) { obj.SetValue(PageMarginsProperty, value); }
		public static double GetTopMarginOffset(DependencyObject obj) { return (double)obj.GetValue(TopMarginOffsetProperty); }
		public static void SetTopMarginOffset(DependencyObject obj, double value) { obj.SetValue(TopMarginOffsetProperty, value); }
		public static double GetBottomMarginOffset(DependencyObject obj) { return (double)obj.GetValue(BottomMarginOffsetProperty); }
		public static void SetBottomMarginOffset(DependencyObject obj, double value) { obj.SetValue(BottomMarginOffsetProperty, value); }
		public static bool GetIsMetric(DependencyObject obj) { return (bool)obj.GetValue(IsMetricProperty); }
		public static void SetIsMetric(DependencyObject obj, bool value) { obj.SetValue(IsMetricProperty, value); }
	}
}
