using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Holds the editors of the smart tag's target, one per editor creator, in creator order.
	/// </summary>
	public class EditorsPopupViewModel : INotifyPropertyChanged {
		/// <summary>
		/// An editor with the caption of the creator that made it.
		/// </summary>
		public class NamedEditor {
			public string Name { get; private set; }
			public object Editor { get; private set; }
			public NamedEditor(string name, object editor) {
				Name = name;
				Editor = editor;
			}
		}

		readonly IChangeService changeService;
		readonly IDialogService dialogService;
		readonly EditorsPopupService editorsPopupService;
		EditorServices editorServices;
		ReadOnlyCollection<NamedEditor> editors = new ReadOnlyCollection<NamedEditor>(new NamedEditor[0]);

		public EditorsPopupViewModel(IChangeService changeService, IDialogService dialogService, EditorsPopupService editorsPopupService) {
			Guard.ArgumentNotNull(changeService, "changeService");
			Guard.ArgumentNotNull(dialogService, "dialogService");
			Guard.ArgumentNotNull(editorsPopupService, "editorsPopupService");
			this.changeService = changeService;
			this.dialogService = dialogService;
			this.editorsPopupService = editorsPopupService;
		}

		public ReadOnlyCollection<NamedEditor> Editors { get { return editors; } }

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Builds new editors for the target. The editors of one target share one EditorServices.
		/// </summary>
		public void AssignTargetAndEditorCreators(FrameworkElement target, IList<IReportControlEditorCreator> editorCreators) {
			Guard.ArgumentNotNull(target, "target");
			Guard.ArgumentNotNull(editorCreators, "editorCreators");
			editorServices = new EditorServices(changeService, dialogService, editorsPopupService);
			var controlInfo = new ReportControlInfo(target, DesignProperties.GetName(target), DesignProperties.GetXRControlTypeName(target));
			var customProperties = XRControlCustomPropertiesProvider.GetProperties(target);
			var namedEditors = new List<NamedEditor>();
			foreach(IReportControlEditorCreator creator in editorCreators)
				namedEditors.Add(new NamedEditor(creator.Caption, creator.CreateEditor(controlInfo, editorServices, customProperties)));
			editors = namedEditors.AsReadOnly();
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Editors"));
		}

		/// <summary>
		/// Called by the popup before it closes, so the editors can finish their work.
		/// </summary>
		internal void RaiseEditorBeforeClose() {
			if(editorServices != null)
				editorServices.RaiseEditorBeforeClose();
		}
	}
}
