// Stand-in for the outside library's service container: registers instances and types, and
// resolves a type by constructor injection, one instance per registration; an unregistered type
// resolves to null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.Utils.IoC {
	public class IntegrityContainer {
		readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
		readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public void RegisterInstance<T>(T instance) {
			instances[typeof(T)] = instance;
			types.Remove(typeof(T));
		}
		public void RegisterType<TFrom, TTo>() where TTo : TFrom {
			types[typeof(TFrom)] = typeof(TTo);
			instances.Remove(typeof(TFrom));
		}
		public void RegisterType<T>() {
			RegisterType<T, T>();
		}
		public T Resolve<T>() {
			return (T)Resolve(typeof(T));
		}
		public object Resolve(Type type) {
			object instance;
			if(instances.TryGetValue(type, out instance))
				return instance;
			Type implementation;
			// A type that nothing registered resolves to null, as a service the host has not set.
			if(!types.TryGetValue(type, out implementation))
				return null;
			instance = Create(implementation);
			instances[type] = instance;
			return instance;
		}
		object Create(Type implementation) {
			// The constructor with the most parameters that can all be resolved is used.
			foreach(ConstructorInfo ctor in implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length)) {
				ParameterInfo[] parameters = ctor.GetParameters();
				if(parameters.All(p => IsRegistered(p.ParameterType)))
					return ctor.Invoke(parameters.Select(p => Resolve(p.ParameterType)).ToArray());
			}
			throw new InvalidOperationException("No constructor of " + implementation.FullName + " can be resolved.");
		}
		bool IsRegistered(Type type) {
			return instances.ContainsKey(type) || types.ContainsKey(type);
		}
	}
}
