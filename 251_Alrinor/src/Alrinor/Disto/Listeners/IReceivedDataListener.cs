/*
 * Managed binding of a Java listener interface with one callback that receives asynchronously
 * delivered data, mapped to Java by JNI name and signature.
 */
using Android.Runtime;
using Java.Interop;
using Alrinor.Disto.Commands;

namespace Alrinor.Disto.Listeners {
	/// <summary>
	/// Implementations must be Java-peered objects (IJavaObject) so the Java side can hold a
	/// reference to them and call them.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Listeners/ReceivedDataListener", "", "Alrinor.Disto.Listeners.IReceivedDataListenerInvoker")]
	public interface IReceivedDataListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Listeners']/interface[@name='ReceivedDataListener']/method[@name='onAsyncDataReceived' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData']]"
		[Register ("onAsyncDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetOnAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler:Alrinor.Disto.Listeners.IReceivedDataListenerInvoker, Alrinor.Disto")]
		void OnAsyncDataReceived (global::Alrinor.Disto.Commands.ReceivedData data);

	}
}
