using System;
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.Services {
	/// <summary>
	/// Loads the report's data sources as field-list nodes and binds controls to them.
	/// </summary>
	public interface IFieldListService {
		event EventHandler RootNodesPopulated;
		void ApplyBinding(FrameworkElement element, FieldListNode node);
		void LoadDataSources();
		void FindDataMemberNode(string dataMember, Action<FieldListNode> callback);
		ObservableCollection<FieldListNode> RootNodes { get; }
	}
}
