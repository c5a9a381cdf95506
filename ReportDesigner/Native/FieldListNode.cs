using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Data.Browsing.Design;
using DevExpress.Data.XtraReports.ServiceModel.DataContracts;
using DevExpress.XtraReports.ServiceModel.DataContracts;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// An entry of the field list: a data source, one of its members, or an unbound entry. The child
	/// nodes of a list may arrive later; the tree shows them as they are added.
	/// </summary>
	public abstract class FieldListNode : INotifyPropertyChanged {
		readonly ObservableCollection<FieldListNode> childNodes;
		bool isExpanded;
		bool isSelected;
		public event PropertyChangedEventHandler PropertyChanged;
		internal event EventHandler Expanded;
		protected FieldListNode(DataSourceInformation dataSource, string dataMember, string displayName, bool isList, PropertyDescriptorProxy property, FieldListNode[] childNodes) {
			DataSource = dataSource;
			DataMember = dataMember;
			DisplayName = displayName;
			IsList = isList;
			Property = property;
			this.childNodes = new ObservableCollection<FieldListNode>(childNodes);
			foreach(FieldListNode node in childNodes)
				node.Parent = this;
		}
		public DataSourceInformation DataSource { get; private set; }
		/// <summary>
		/// The member's path from its data source ("Products.ProductName"); empty for a data source.
		/// </summary>
		public string DataMember { get; private set; }
		public string DisplayName { get; private set; }
		public bool IsList { get; private set; }
		public PropertyDescriptorProxy Property { get; private set; }
		public TypeSpecifics Specifics { get { return Property != null ? Property.Specifics : TypeSpecifics.Unknown; } }
		public IList<FieldListNode> ChildNodes { get { return childNodes; } }
		public virtual bool IsDataMemberNode { get { return true; } }
		internal FieldListNode Parent { get; set; }
		/// <summary>
		/// Set once the child nodes were asked for, so they are loaded only once.
		/// </summary>
		internal bool ChildNodesRequested { get; set; }
		public bool IsExpanded {
			get { return isExpanded; }
			set {
				if(isExpanded == value)
					return;
				isExpanded = value;
				RaisePropertyChanged("IsExpanded");
				if(value && Expanded != null)
					Expanded(this, EventArgs.Empty);
			}
		}
		public bool IsSelected {
			get { return isSelected; }
			set {
				if(isSelected == value)
					return;
				isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}
		void RaisePropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
