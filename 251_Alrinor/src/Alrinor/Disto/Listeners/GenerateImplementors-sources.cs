/*
 * Connects two Java listener interfaces to managed code in both directions: one reports an error
 * object together with a device, and the other reports received data. For each interface, an
 * Invoker class wraps a Java object that already implements it. The Invoker checks the handle's
 * type, keeps a global reference to the object's class, and forwards managed calls to Java by
 * looking up and calling the Java method. The static n_ methods carry calls the other way: they
 * turn raw JNI handles into managed objects and call the managed interface method. Each
 * Implementor creates a Java object whose listener calls reach its managed method, which raises a
 * .NET EventHandler with an EventArgs holding the call's arguments and the sender given at
 * construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Listeners {

	/// <summary>
	/// Binds this class to the existing Java ErrorListener type name, so a Java handle of that type
	/// can be exposed as the managed interface.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Listeners/ErrorListener", DoNotGenerateAcw=true)]
	internal class IErrorListenerInvoker : global::Java.Lang.Object, global::Alrinor.Disto.Listeners.IErrorListener {
		/// <summary>
		/// Class reference of the interface itself, taken from the shared _members; only Validate
		/// uses it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the concrete Java class of the wrapped instance, not the interface; this is zero
		/// once Dispose has run.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class. The constructor sets it,
		/// Dispose releases it, and OnError looks up its method ID against it.
		/// </summary>
		IntPtr class_ref;

		public static new global::Alrinor.Disto.Listeners.IErrorListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle. A Java object that does not implement
		/// ErrorListener throws InvalidCastException naming both types, and no wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Listeners.ErrorListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global reference at most once; zeroing the field afterwards keeps a
			// second Dispose from deleting a stale reference.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	/// <summary>
	/// GetObjectClass returns a local reference that is valid only in the current JNI frame. It is
	/// promoted to a global reference so it can be kept in class_ref, and the local reference is
	/// then freed so it does not fill the local reference table.
	/// </summary>
	public unsafe IErrorListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

		/// <summary>
		/// Wrapped delegate for n_OnError, shared by every instance and built on first request.
		/// </summary>
		static Delegate cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate wrapper once and hands the same delegate back on later calls.
		/// </summary>
		static Delegate GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler ()
		{
			if (cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ == null)
				cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_);
			return cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
		}

		/// <summary>
		/// Called from Java. DoNotTransfer is used because the JNI caller keeps ownership of these
		/// local handles. __this is resolved from the instance handle, so the call reaches
		/// whichever managed object stands for that Java object.
		/// </summary>
		static void n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error, IntPtr native_device)
		{
			global::Alrinor.Disto.Listeners.IErrorListener __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject error = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_error, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device device = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (native_device, JniHandleOwnership.DoNotTransfer);
			__this.OnError (error, device);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the onError method ID. It is looked up on first use with the JNI
		/// signature for two object parameters and a void return.
		/// </summary>
		IntPtr id_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
		public unsafe void OnError (global::Alrinor.Disto.ErrorHandling.ErrorObject error, global::Alrinor.Disto.Devices.Device device)
		{
			if (id_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ == IntPtr.Zero)
				id_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V");
			// Both arguments go in a two-slot stack array; a null managed argument becomes a zero
			// handle, which Java receives as null.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
			__args [1] = new JValue (device == null ? IntPtr.Zero : ((global::Java.Lang.Object) device).Handle);
			// Calls onError virtually on the wrapped Java object, so the Java class's own override
			// runs.
			global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_, __args);
		}

		/// <summary>
		/// Pairs the Java interface name with this type; java_class_ref, JniPeerMembers and
		/// ThresholdType all read from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Listeners/ErrorListener", typeof (IErrorListenerInvoker));
	}
	/// <summary>
	/// Holds the error and device from one onError call; the Implementor creates a new instance for
	/// each call.
	/// </summary>
	public class ErrorEventArgs : global::System.EventArgs {

		public ErrorEventArgs (global::Alrinor.Disto.ErrorHandling.ErrorObject error, global::Alrinor.Disto.Devices.Device device)
		{
			this.error = error;
			this.device = device;
		}
		global::Alrinor.Disto.ErrorHandling.ErrorObject error;
		global::Alrinor.Disto.Devices.Device device;
	} /* class ErrorEventArgs */

	/// <summary>
	/// Managed side of a Java class under the mono/ prefix, which lets a .NET event stand in for a
	/// Java ErrorListener.
	/// </summary>
	[global::Android.Runtime.Register ("mono/ch/alrinor/sdk/Listeners/ErrorListenerImplementor")]
	internal sealed class IErrorListenerImplementor : global::Java.Lang.Object, global::Alrinor.Disto.Listeners.IErrorListener {

		/// <summary>
		/// Object passed as the first argument to every handler call.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance allocates the Java object, and the base constructor takes ownership
		/// of that local reference. FinishCreateInstance then runs the Java no-argument constructor
		/// once the managed peer exists.
		/// </summary>
		public IErrorListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/ch/alrinor/sdk/Listeners/ErrorListenerImplementor", "()V"),
			global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
		}

		/// <summary>
		/// Public multicast delegate; subscribers are combined into it and removed from it, and it
		/// is null when none remain.
		/// </summary>
		public global::System.EventHandler<global::Alrinor.Disto.Listeners.ErrorEventArgs> Handler;
		public void OnError (global::Alrinor.Disto.ErrorHandling.ErrorObject error, global::Alrinor.Disto.Devices.Device device)
		{
			// Copies Handler to a local first, so a handler removed after the null check cannot
			// turn the call into a null invocation.
			global::System.EventHandler<global::Alrinor.Disto.Listeners.ErrorEventArgs> handler = Handler;
			if (handler != null)
				handler (sender, new global::Alrinor.Disto.Listeners.ErrorEventArgs (error, device));
		}

		/// <summary>
		/// True once no handler is attached, meaning Handler is null; value itself must not be
		/// null.
		/// </summary>
		internal static bool __IsEmpty (global::Alrinor.Disto.Listeners.IErrorListenerImplementor value)
		{
			return value.Handler == null;
		}
	} /* class IErrorListenerImplementor */

	/// <summary>
	/// Same wrapper pattern as IErrorListenerInvoker, for the Java ReceivedDataListener interface.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Listeners/ReceivedDataListener", DoNotGenerateAcw=true)]
	internal class IReceivedDataListenerInvoker : global::Java.Lang.Object, global::Alrinor.Disto.Listeners.IReceivedDataListener {
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new global::Alrinor.Disto.Listeners.IReceivedDataListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IReceivedDataListener> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException before construction if the handle's Java object does not
		/// implement ReceivedDataListener.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Listeners.ReceivedDataListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	/// <summary>
	/// Keeps a global reference to the instance's class for method lookups and frees the temporary
	/// local reference.
	/// </summary>
	public unsafe IReceivedDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

		static Delegate cb_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
		static Delegate GetOnAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
		{
			if (cb_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == null)
				cb_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_);
			return cb_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
		}

		/// <summary>
		/// Java-to-managed entry point: resolves the listener and the ReceivedData from handles the
		/// caller keeps, then calls OnAsyncDataReceived.
		/// </summary>
		static void n_OnAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			global::Alrinor.Disto.Listeners.IReceivedDataListener __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IReceivedDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData data = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_data, JniHandleOwnership.DoNotTransfer);
			__this.OnAsyncDataReceived (data);
		}
#pragma warning restore 0169

		IntPtr id_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
		/// <summary>
		/// Looks up the method ID once per instance with a single-object, void signature, then
		/// passes data, or a zero handle for null, in a one-slot argument array.
		/// </summary>
		public unsafe void OnAsyncDataReceived (global::Alrinor.Disto.Commands.ReceivedData data)
		{
			if (id_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == IntPtr.Zero)
				id_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNIEnv.GetMethodID (class_ref, "onAsyncDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAsyncDataReceived_Lch_alrinor_sdk_commands_ReceivedData_, __args);
		}

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Listeners/ReceivedDataListener", typeof (IReceivedDataListenerInvoker));
	}
	/// <summary>
	/// Holds the ReceivedData from one onAsyncDataReceived call.
	/// </summary>
	public class ReceivedDataEventArgs : global::System.EventArgs {

		public ReceivedDataEventArgs (global::Alrinor.Disto.Commands.ReceivedData data)
		{
			this.data = data;
		}
		global::Alrinor.Disto.Commands.ReceivedData data;
	} /* class ReceivedDataEventArgs */

	/// <summary>
	/// Java peer under the mono/ prefix that turns onAsyncDataReceived calls into raising the
	/// Handler event.
	/// </summary>
	[global::Android.Runtime.Register ("mono/ch/alrinor/sdk/Listeners/ReceivedDataListenerImplementor")]
	internal sealed class IReceivedDataListenerImplementor : global::Java.Lang.Object, global::Alrinor.Disto.Listeners.IReceivedDataListener {

		object sender;

		/// <summary>
		/// Same two-step Java construction as the error implementor; sender is stored after the
		/// Java object is complete.
		/// </summary>
		public IReceivedDataListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/ch/alrinor/sdk/Listeners/ReceivedDataListenerImplementor", "()V"),
			global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
		}

		public global::System.EventHandler<global::Alrinor.Disto.Listeners.ReceivedDataEventArgs> Handler;
		public void OnAsyncDataReceived (global::Alrinor.Disto.Commands.ReceivedData data)
		{
			// Takes a local copy so the null check and the call use the same delegate.
			global::System.EventHandler<global::Alrinor.Disto.Listeners.ReceivedDataEventArgs> handler = Handler;
			if (handler != null)
				handler (sender, new global::Alrinor.Disto.Listeners.ReceivedDataEventArgs (data));
		}

		/// <summary>
		/// Reports whether every handler has been removed.
		/// </summary>
		internal static bool __IsEmpty (global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor value)
		{
			return value.Handler == null;
		}
	} /* class IReceivedDataListenerImplementor */
} /* namespace Alrinor.Disto.Listeners */
