// Stand-in for the outside library's Silverlight-compatibility layer: WPF's dependency property
// registration under the names the project uses.
using System;
using System.Windows;

namespace DevExpress.Xpf.Core.WPFCompatibility {
	public class SLPropertyMetadata : PropertyMetadata {
		public SLPropertyMetadata(object defaultValue) : base(defaultValue) { }
		public SLPropertyMetadata(PropertyChangedCallback callback) : base(callback) { }
		public SLPropertyMetadata(object defaultValue, PropertyChangedCallback callback) : base(defaultValue, callback) { }
	}
	public static class DependencyPropertyManager {
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) {
			return DependencyProperty.Register(name, propertyType, ownerType, metadata);
		}
		public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) {
			return DependencyProperty.RegisterAttached(name, propertyType, ownerType, metadata);
		}
		public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) {
			return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, metadata);
		}
	}
}
