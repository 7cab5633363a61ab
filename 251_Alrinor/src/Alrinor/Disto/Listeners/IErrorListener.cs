/*
 * Managed binding of a Java listener interface whose one callback receives an error object and the
 * device it concerns. The Register attributes tie the interface and its method to the Java type
 * and JNI signature, so Java code can call a managed implementation.
 */
using Android.Runtime;
using Java.Interop;
using Alrinor.Disto.Commands;
using Alrinor.Disto.ErrorHandling;

namespace Alrinor.Disto.Listeners {
	/// <summary>
	/// The third argument names the invoker type that wraps a Java-side implementation when one is
	/// handed to managed code.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Listeners/ErrorListener", "", "Alrinor.Disto.Listeners.IErrorListenerInvoker")]
	public interface IErrorListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Listeners']/interface[@name='ErrorListener']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.ErrorHandling.ErrorObject'] and parameter[2][@type='ch.alrinor.sdk.Devices.Device']]"
		[Register ("onError", "(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V", "GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler:Alrinor.Disto.Listeners.IErrorListenerInvoker, Alrinor.Disto")]
		void OnError (global::Alrinor.Disto.ErrorHandling.ErrorObject error, global::Alrinor.Disto.Devices.Device device);

	}
}
