/*
 * Reads a WCF binding's maximum buffer size for use as an upload chunk size. A BasicHttpBinding is
 * checked first, then the HTTP transport element of a CustomBinding, and then any binding with a
 * public MaxBufferSize property of type int, read through reflection.
 */
namespace DevExpress.Xpf.Printing.Native {
	using DevExpress.XtraPrinting;

	internal static class WcfBindingHelper {
		const string MaxBufferSizePropertyName = "MaxBufferSize";
		/// <summary>
		/// The || chain stops at the first success; if every step fails, the out value is 0.
		/// </summary>
		public static bool TryGetMaxBufferSize(this System.ServiceModel.Channels.Binding binding, out int maxBufferSize) {
			return TryGetMaxBufferSizeFromBasicHttpBinding(binding, out maxBufferSize) ||
				TryGetMaxBufferSizeFromCustomBinding(binding, out maxBufferSize) ||
				TryGetMaxBufferSizeByReflection(binding, out maxBufferSize);
		}
		static bool TryGetMaxBufferSizeFromBasicHttpBinding(System.ServiceModel.Channels.Binding binding, out int maxBufferSize) {
			System.ServiceModel.BasicHttpBinding basicHttpBinding = binding as System.ServiceModel.BasicHttpBinding;
			bool gotValue = basicHttpBinding != null;
			maxBufferSize = gotValue ? basicHttpBinding.MaxBufferSize : 0;
			return gotValue;
		}
		static bool TryGetMaxBufferSizeFromCustomBinding(System.ServiceModel.Channels.Binding binding, out int maxBufferSize) {
			maxBufferSize = 0;
			System.ServiceModel.Channels.CustomBinding customBinding = binding as System.ServiceModel.Channels.CustomBinding;
			if (customBinding == null)
				return false;
			return TryGetMaxBufferSizeFromBindingElements(customBinding, out maxBufferSize);
		}
		static bool TryGetMaxBufferSizeByReflection(System.ServiceModel.Channels.Binding binding, out int bufferSize) {
			return TryGetPropertyValue(binding, MaxBufferSizePropertyName, out bufferSize);
		}
		/// <summary>
		/// Returns the value from the first HttpTransportBindingElement in element order; HTTPS
		/// transport elements derive from it, so they match too.
		/// </summary>
		static bool TryGetMaxBufferSizeFromBindingElements(System.ServiceModel.Channels.CustomBinding customBinding, out int maxBufferSize) {
			foreach (System.ServiceModel.Channels.BindingElement bindingElement in customBinding.Elements) {
				if (TryGetMaxBufferSizeFromHttpTransportBindingElement(bindingElement, out maxBufferSize))
					return true;
			}
			maxBufferSize = 0;
			return false;
		}
		static bool TryGetMaxBufferSizeFromHttpTransportBindingElement(System.ServiceModel.Channels.BindingElement bindingElement, out int maxBufferSize) {
			System.ServiceModel.Channels.HttpTransportBindingElement httpTransportBindingElement = bindingElement as System.ServiceModel.Channels.HttpTransportBindingElement;
			bool gotValue = httpTransportBindingElement != null;
			maxBufferSize = gotValue ? httpTransportBindingElement.MaxBufferSize : 0;
			return gotValue;
		}
		static bool TryGetMaxBufferSizeByReflection(System.ServiceModel.Channels.BindingElement bindingElement, out int maxBufferSize) {
			return TryGetPropertyValue(bindingElement, MaxBufferSizePropertyName, out maxBufferSize);
		}
		/// <summary>
		/// Returns false, with value left at its default, when the property does not exist or its
		/// value is not of type T; a boxed int therefore fails for any T other than int or a base
		/// type of it.
		/// </summary>
		static bool TryGetPropertyValue<T>(object obj, string propertyName, out T value) {
			value = default(T);
			System.Reflection.PropertyInfo propertyInfo = obj.GetType().GetProperty(propertyName);
			if (propertyInfo == null)
				return false;
			object propertyValue = propertyInfo.GetValue(obj, null);
			bool success = propertyValue is T;
			if (success)
				value = (T)propertyValue;
			return success;
		}
	}
}
