using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.Xpf.Printing.ServiceModel {
	public static class PrintingServiceKnownTypeContainer {
		static readonly List<Type> knownTypes = new List<Type>();
		public static void RegisterKnownType<T>() {
			RegisterKnownType(typeof(T));
		}
		public static void RegisterKnownType<T1, T2>() {
			RegisterKnownType(typeof(T1), typeof(T2));
		}
		public static void RegisterKnownType<T1, T2, T3>() {
			RegisterKnownType(typeof(T1), typeof(T2), typeof(T3));
		}
		public static void RegisterKnownType(Type type) {
			if(!knownTypes.Contains(type))
				knownTypes.Add(type);
		}
		public static void RegisterKnownType(params Type[] types) {
			RegisterKnownTypes(types);
		}
		public static void RegisterKnownTypes(IEnumerable<Type> types) {
			foreach(Type type in types)
				RegisterKnownType(type);
		}
#if !DEBUGTEST
		[EditorBrowsable(EditorBrowsableState.Never)]
#endif
		public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider) {
			return knownTypes;
		}
#if !DEBUGTEST
		[EditorBrowsable(EditorBrowsableState.Never)]
#endif
		public static bool IsTypeRegistered(Type type) {
			return knownTypes.Contains(type);
		}
#if !DEBUGTEST
		[EditorBrowsable(EditorBrowsableState.Never)]
#endif
		public const string GetKnownTypesMethodName = "GetKnownTypes";
	}
}
