/*
 * Exposes a Java device manager object to managed code over JNI: its methods become virtual C#
 * members, and its two listener slots become C# events. Every Java method follows one pattern. The
 * public member calls into Java by name and signature through the shared _members table. A lazily
 * cached delegate and a static n_ method let Java call back into a managed override of that same
 * member. Instances come from the static GetInstance. The Error and FoundAvailableDevice events
 * keep a weakly held listener object that is created for the first handler, and the Java listener
 * is cleared once the last handler is removed.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Devices {

	/// <summary>
	/// Maps the Java class to this managed type so the runtime wraps Java instances of it as
	/// DeviceManager. DoNotGenerateAcw stops the build from emitting a Java class for this type,
	/// because the Java class already exists.
	/// </summary>
	[Register ("ch/alrinor/sdk/Devices/DeviceManager", DoNotGenerateAcw=true)]
	public class DeviceManager : Java.Lang.Object, Alrinor.Disto.Listeners.IErrorListener, CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener {

		/// <summary>
		/// JNI lookup table for the Java class. Every public member below finds its Java method
		/// here by a "name.(descriptor)" key, so a key that does not match the Java method's name
		/// and descriptor fails only when the call is made.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/DeviceManager", typeof (DeviceManager));

		/// <summary>
		/// Raw handle of the Java class reference owned by _members, for code that needs the class
		/// itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning the shared table lets the Java.Lang.Object machinery and the Invoke calls
		/// below resolve methods against this Java class.
		/// </summary>
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the Java.Lang.Object base, which compares them with an instance's actual type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether the new
		/// wrapper takes over the JNI reference. There is no public constructor, so managed code
		/// gets instances through GetInstance.
		/// </summary>
		protected DeviceManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Callback delegate built on the first request and then reused. Every cb_ field below
		/// follows the same lazy pattern.
		/// </summary>
		static Delegate cb_getConnectedDevices;
		/// <summary>
		/// The Register attribute on ConnectedDevices names this method. The runtime calls it when
		/// it registers natives for a managed subclass, so that Java's getConnectedDevices reaches
		/// the managed getter.
		/// </summary>
		static Delegate GetGetConnectedDevicesHandler ()
		{
			if (cb_getConnectedDevices == null)
				cb_getConnectedDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectedDevices);
			return cb_getConnectedDevices;
		}

		/// <summary>
		/// Entry point from Java for a managed subclass. It turns the raw this handle into its
		/// managed peer without taking over the reference, reads the property (possibly an
		/// override), and returns the result to Java as a list.
		/// </summary>
		static IntPtr n_GetConnectedDevices (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to a Java list built from the
			// managed result, so the managed collection does not have to outlive this call.
			return JavaList<Device>.ToLocalJniHandle (__this.ConnectedDevices);
		}

		public virtual unsafe IList<Device> ConnectedDevices {
			[Register ("getConnectedDevices", "()Ljava/util/List;", "GetGetConnectedDevicesHandler")]
			get {
				// When the instance's type is exactly DeviceManager the Java method is called
				// virtually. For a managed subclass the Java body is called directly, so an
				// override that reads base.ConnectedDevices does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getConnectedDevices.()Ljava/util/List;", this, null);
				// TransferLocalRef lets the list wrapper own and release the returned local
				// reference. A Java null becomes a null list.
				return JavaList<Device>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_checkBluetoothAvailability;
		static Delegate GetCheckBluetoothAvailabilityHandler ()
		{
			// The delegate type mirrors the JNI signature: environment pointer, this handle, and a
			// boolean result for the "()Z" descriptor.
			if (cb_checkBluetoothAvailability == null)
				cb_checkBluetoothAvailability = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckBluetoothAvailability);
			return cb_checkBluetoothAvailability;
		}

		static bool n_CheckBluetoothAvailability (IntPtr jnienv, IntPtr native__this)
		{
			// The this handle is borrowed from the Java caller, so DoNotTransfer leaves its
			// lifetime with JNI.
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckBluetoothAvailability ();
		}

		[Register ("checkBluetoothAvailability", "()Z", "GetCheckBluetoothAvailabilityHandler")]
		public virtual unsafe bool CheckBluetoothAvailability ()
		{
			// Returns the Java method's boolean as is; nothing is checked on the managed side.
			// CheckGPSAvailability and CheckWifiAvailability below work the same way.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkBluetoothAvailability.()Z", this, null);
		}

		static Delegate cb_checkGPSAvailability;
		static Delegate GetCheckGPSAvailabilityHandler ()
		{
			if (cb_checkGPSAvailability == null)
				cb_checkGPSAvailability = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckGPSAvailability);
			return cb_checkGPSAvailability;
		}

		static bool n_CheckGPSAvailability (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckGPSAvailability ();
		}

		[Register ("checkGPSAvailability", "()Z", "GetCheckGPSAvailabilityHandler")]
		public virtual unsafe bool CheckGPSAvailability ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkGPSAvailability.()Z", this, null);
		}

		static Delegate cb_checkWifiAvailability;
		static Delegate GetCheckWifiAvailabilityHandler ()
		{
			if (cb_checkWifiAvailability == null)
				cb_checkWifiAvailability = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckWifiAvailability);
			return cb_checkWifiAvailability;
		}

		static bool n_CheckWifiAvailability (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckWifiAvailability ();
		}

		[Register ("checkWifiAvailability", "()Z", "GetCheckWifiAvailabilityHandler")]
		public virtual unsafe bool CheckWifiAvailability ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkWifiAvailability.()Z", this, null);
		}

		static Delegate cb_enableBLE;
		static Delegate GetEnableBLEHandler ()
		{
			if (cb_enableBLE == null)
				cb_enableBLE = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnableBLE);
			return cb_enableBLE;
		}

		/// <summary>
		/// Void callbacks have nothing to marshal back; Java only waits for the managed override to
		/// return.
		/// </summary>
		static void n_EnableBLE (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableBLE ();
		}

		[Register ("enableBLE", "()V", "GetEnableBLEHandler")]
		public virtual unsafe void EnableBLE ()
		{
			// Passes null for the argument buffer because the "()V" descriptor takes no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("enableBLE.()V", this, null);
		}

		static Delegate cb_enableWifi;
		static Delegate GetEnableWifiHandler ()
		{
			if (cb_enableWifi == null)
				cb_enableWifi = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnableWifi);
			return cb_enableWifi;
		}

		static void n_EnableWifi (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableWifi ();
		}

		[Register ("enableWifi", "()V", "GetEnableWifiHandler")]
		public virtual unsafe void EnableWifi ()
		{
			// Any Java exception thrown by enableWifi surfaces in managed code at this call.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("enableWifi.()V", this, null);
		}

		static Delegate cb_findAvailableDevices_Landroid_content_Context_;
		static Delegate GetFindAvailableDevices_Landroid_content_Context_Handler ()
		{
			if (cb_findAvailableDevices_Landroid_content_Context_ == null)
				cb_findAvailableDevices_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FindAvailableDevices_Landroid_content_Context_);
			return cb_findAvailableDevices_Landroid_content_Context_;
		}

		/// <summary>
		/// The context handle arrives borrowed, like the this handle. A null handle gives a null
		/// p0, which the override must tolerate.
		/// </summary>
		static void n_FindAvailableDevices_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.FindAvailableDevices (p0);
		}

		[Register ("findAvailableDevices", "(Landroid/content/Context;)V", "GetFindAvailableDevices_Landroid_content_Context_Handler")]
		public virtual unsafe void FindAvailableDevices (Android.Content.Context p0)
		{
			// One-slot argument buffer on the stack that is valid only for the duration of this
			// call. A null context is passed to Java as a null reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("findAvailableDevices.(Landroid/content/Context;)V", this, __args);
		}

		static Delegate cb_getErrorListener;
		static Delegate GetGetErrorListenerHandler ()
		{
			if (cb_getErrorListener == null)
				cb_getErrorListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorListener);
			return cb_getErrorListener;
		}

		static IntPtr n_GetErrorListener (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a new local reference to the listener, so Java keeps a
			// usable object after this method returns. A null listener becomes Java null.
			return JNIEnv.ToLocalJniHandle (__this.GetErrorListener ());
		}

		[Register ("getErrorListener", "()Lch/alrinor/sdk/Listeners/ErrorListener;", "GetGetErrorListenerHandler")]
		public virtual unsafe Alrinor.Disto.Listeners.IErrorListener GetErrorListener ()
		{
			// Calls the Java getter and receives a local reference to whatever listener is
			// currently set.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getErrorListener.()Lch/alrinor/sdk/Listeners/ErrorListener;", this, null);
			// Resolves the returned object to the managed peer registered for it, or to a new
			// wrapper when none is registered, and takes over the local reference.
			return Java.Lang.Object.GetObject<Alrinor.Disto.Listeners.IErrorListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The connector string is empty because a static method cannot be overridden, so no
		/// callback pair exists for it.
		/// </summary>
		[Register ("getInstance", "(Landroid/content/Context;)Lch/alrinor/sdk/Devices/DeviceManager;", "")]
		public static unsafe DeviceManager GetInstance (Android.Content.Context p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// Static call on the Java class with the context as its only argument. The Java side
			// decides which manager object comes back.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lch/alrinor/sdk/Devices/DeviceManager;", __args);
			// Wraps the returned Java object as DeviceManager and takes ownership of its local
			// reference. A Java null gives null.
			return Java.Lang.Object.GetObject<DeviceManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_notifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_;
		static Delegate GetNotifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_Handler ()
		{
			if (cb_notifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_ == null)
				cb_notifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_);
			return cb_notifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_;
		}

		/// <summary>
		/// Both the manager and the device handle are borrowed from Java before the managed
		/// override runs.
		/// </summary>
		static void n_NotifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<Device> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyListenerAboutAvailableDevice (p0);
		}

		[Register ("notifyListenerAboutAvailableDevice", "(Lch/alrinor/sdk/Devices/Device;)V", "GetNotifyListenerAboutAvailableDevice_Lch_alrinor_sdk_Devices_Device_Handler")]
		public virtual unsafe void NotifyListenerAboutAvailableDevice (Device p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The device goes to Java as its handle, or as Java null when p0 is null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyListenerAboutAvailableDevice.(Lch/alrinor/sdk/Devices/Device;)V", this, __args);
		}

		static Delegate cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetOnApDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnApDeviceFound_Ljava_lang_String_Ljava_lang_String_);
			return cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies each Java string handle into a managed string before the override runs. A null
		/// handle gives a null string.
		/// </summary>
		static void n_OnApDeviceFound_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnApDeviceFound (p0, p1);
		}

		[Register ("onApDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnApDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void OnApDeviceFound (string p0, string p1)
		{
			// Creates a Java string for each argument as a local reference. The finally block
			// deletes both whether the Java call returns or throws, so repeated calls do not fill
			// the JNI local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Arguments are placed in descriptor order (first string, then second), so
				// swapping the slots would swap the values Java sees.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onApDeviceFound.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_;
		static Delegate GetOnBluetoothDeviceACLDisconnected_Ljava_lang_String_Handler ()
		{
			if (cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ == null)
				cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnBluetoothDeviceACLDisconnected_Ljava_lang_String_);
			return cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_;
		}

		static void n_OnBluetoothDeviceACLDisconnected_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnBluetoothDeviceACLDisconnected (p0);
		}

		[Register ("onBluetoothDeviceACLDisconnected", "(Ljava/lang/String;)V", "GetOnBluetoothDeviceACLDisconnected_Ljava_lang_String_Handler")]
		public virtual unsafe void OnBluetoothDeviceACLDisconnected (string p0)
		{
			// A single local reference is needed here, and it is released in the finally block
			// even when the Java method throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onBluetoothDeviceACLDisconnected.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
		static Delegate GetOnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler ()
		{
			if (cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ == null)
				cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, bool>) n_OnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ);
			return cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
		}

		/// <summary>
		/// The two booleans arrive as plain JNI values and pass through unchanged. Only the string
		/// and BluetoothDevice handles need converting.
		/// </summary>
		static void n_OnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, bool p3)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The BluetoothDevice handle is wrapped as the Android binding type, reusing an
			// existing managed peer when one is registered.
			var p1 = Java.Lang.Object.GetObject<Android.Bluetooth.BluetoothDevice> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnBluetoothDeviceFound (p0, p1, p2, p3);
		}

		[Register ("onBluetoothDeviceFound", "(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V", "GetOnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler")]
		public virtual unsafe void OnBluetoothDeviceFound (string p0, Android.Bluetooth.BluetoothDevice p1, bool p2, bool p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Four slots in the order of the Java descriptor (String, BluetoothDevice,
				// boolean, boolean). Any reordering would assign values to the wrong parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				// A null BluetoothDevice reaches Java as a null reference rather than throwing
				// here.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onBluetoothDeviceFound.(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V", this, __args);
			} finally {
				// Only the string needed a new local reference; the device handle belongs to its
				// wrapper and is not deleted.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// OnError is one of the listener callbacks this class implements. Java can call it on the
		/// manager itself, which forwards it to a managed override when one exists.
		/// </summary>
		static Delegate cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
		static Delegate GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler ()
		{
			if (cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ == null)
				cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_);
			return cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
		}

		static void n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The error object and the device are each wrapped from borrowed handles, so the
			// override receives managed types.
			var p0 = Java.Lang.Object.GetObject<Alrinor.Disto.ErrorHandling.ErrorObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Device> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0, p1);
		}

		[Register ("onError", "(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V", "GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler")]
		public virtual unsafe void OnError (Alrinor.Disto.ErrorHandling.ErrorObject p0, Device p1)
		{
			// Both arguments go to Java as handles, and each may be null independently.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V", this, __args);
		}

		static Delegate cb_onHotspotDeviceFound_Ljava_lang_String_;
		static Delegate GetOnHotspotDeviceFound_Ljava_lang_String_Handler ()
		{
			if (cb_onHotspotDeviceFound_Ljava_lang_String_ == null)
				cb_onHotspotDeviceFound_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnHotspotDeviceFound_Ljava_lang_String_);
			return cb_onHotspotDeviceFound_Ljava_lang_String_;
		}

		static void n_OnHotspotDeviceFound_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The single string argument is copied into managed memory before the call.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnHotspotDeviceFound (p0);
		}

		[Register ("onHotspotDeviceFound", "(Ljava/lang/String;)V", "GetOnHotspotDeviceFound_Ljava_lang_String_Handler")]
		public virtual unsafe void OnHotspotDeviceFound (string p0)
		{
			// Like the other string callbacks, this creates a local reference that the finally
			// block deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onHotspotDeviceFound.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetOnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_);
			return cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_OnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same conversion as OnApDeviceFound: two borrowed string handles become managed
			// strings in descriptor order.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRndisDeviceFound (p0, p1);
		}

		[Register ("onRndisDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void OnRndisDeviceFound (string p0, string p1)
		{
			// Both strings are created before the try block and released together in the finally
			// block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRndisDeviceFound.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_registerReceivers_Landroid_content_Context_;
		static Delegate GetRegisterReceivers_Landroid_content_Context_Handler ()
		{
			if (cb_registerReceivers_Landroid_content_Context_ == null)
				cb_registerReceivers_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterReceivers_Landroid_content_Context_);
			return cb_registerReceivers_Landroid_content_Context_;
		}

		static void n_RegisterReceivers_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The context handle is borrowed and wrapped, so a managed override receives an
			// Android Context.
			var p0 = Java.Lang.Object.GetObject<Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RegisterReceivers (p0);
		}

		[Register ("registerReceivers", "(Landroid/content/Context;)V", "GetRegisterReceivers_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterReceivers (Android.Content.Context p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes the context handle, or Java null, through to the Java method unchanged.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("registerReceivers.(Landroid/content/Context;)V", this, __args);
		}

		static Delegate cb_reset;
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the reset from Java to the managed override, with no arguments to marshal.
			__this.Reset ();
		}

		[Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reset.()V", this, null);
		}

		static Delegate cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
		static Delegate GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler ()
		{
			if (cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ == null)
				cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_);
			return cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
		}

		static void n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener handle is resolved to a managed IErrorListener, either the original
			// managed object or a wrapper around a Java implementation.
			var p0 = Java.Lang.Object.GetObject<Alrinor.Disto.Listeners.IErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetErrorListener (p0);
		}

		[Register ("setErrorListener", "(Lch/alrinor/sdk/Listeners/ErrorListener;)V", "GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler")]
		public virtual unsafe void SetErrorListener (Alrinor.Disto.Listeners.IErrorListener p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener is cast to Java.Lang.Object to reach its handle, so an IErrorListener
			// that does not derive from Java.Lang.Object throws InvalidCastException here.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setErrorListener.(Lch/alrinor/sdk/Listeners/ErrorListener;)V", this, __args);
		}

		static Delegate cb_setFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_;
		static Delegate GetSetFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_Handler ()
		{
			if (cb_setFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_ == null)
				cb_setFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_);
			return cb_setFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_;
		}

		static void n_SetFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the listener handle through IFoundAvailableDeviceListener, which creates an
			// invoker wrapper when the Java object has no managed peer.
			var p0 = Java.Lang.Object.GetObject<IFoundAvailableDeviceListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFoundAvailableDeviceListener (p0);
		}

		[Register ("setFoundAvailableDeviceListener", "(Lch/alrinor/sdk/Devices/DeviceManager$FoundAvailableDeviceListener;)V", "GetSetFoundAvailableDeviceListener_Lch_alrinor_sdk_Devices_DeviceManager_FoundAvailableDeviceListener_Handler")]
		public virtual unsafe void SetFoundAvailableDeviceListener (IFoundAvailableDeviceListener p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The same cast rule applies as in SetErrorListener: the listener must derive from
			// Java.Lang.Object.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setFoundAvailableDeviceListener.(Lch/alrinor/sdk/Devices/DeviceManager$FoundAvailableDeviceListener;)V", this, __args);
		}

		static Delegate cb_stopFindingDevices;
		static Delegate GetStopFindingDevicesHandler ()
		{
			if (cb_stopFindingDevices == null)
				cb_stopFindingDevices = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopFindingDevices);
			return cb_stopFindingDevices;
		}

		static void n_StopFindingDevices (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java call to the managed override without arguments.
			__this.StopFindingDevices ();
		}

		[Register ("stopFindingDevices", "()V", "GetStopFindingDevicesHandler")]
		public virtual unsafe void StopFindingDevices ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stopFindingDevices.()V", this, null);
		}

		static Delegate cb_unregisterReceivers;
		static Delegate GetUnregisterReceiversHandler ()
		{
			if (cb_unregisterReceivers == null)
				cb_unregisterReceivers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnregisterReceivers);
			return cb_unregisterReceivers;
		}

		static void n_UnregisterReceivers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<DeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed peer receives the call even if a subclass overrides UnregisterReceivers.
			__this.UnregisterReceivers ();
		}

		[Register ("unregisterReceivers", "()V", "GetUnregisterReceiversHandler")]
		public virtual unsafe void UnregisterReceivers ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("unregisterReceivers.()V", this, null);
		}

		/// <summary>
		/// Holds the current error-listener implementor weakly, so this manager alone does not keep
		/// it alive. EventHelper creates a new one when the reference is empty or the target has
		/// been collected.
		/// </summary>
		WeakReference weak_implementor_SetErrorListener;

		public event EventHandler<Alrinor.Disto.Listeners.ErrorEventArgs> Error {
			add {
				// Adding a handler reuses the live implementor if there is one. Otherwise it
				// creates an implementor through __CreateIErrorListenerImplementor and registers
				// it with SetErrorListener, then appends value to its Handler.
				EventHelper.AddEventHandler<Alrinor.Disto.Listeners.IErrorListener, Alrinor.Disto.Listeners.IErrorListenerImplementor> (
						ref weak_implementor_SetErrorListener,
						__CreateIErrorListenerImplementor,
						SetErrorListener,
						__h => __h.Handler += value);
			}
			remove {
				// Removing a handler detaches value from Handler. Once __IsEmpty reports that no
				// handlers remain, the Java listener is cleared with SetErrorListener(null).
				EventHelper.RemoveEventHandler<Alrinor.Disto.Listeners.IErrorListener, Alrinor.Disto.Listeners.IErrorListenerImplementor> (
						ref weak_implementor_SetErrorListener,
						Alrinor.Disto.Listeners.IErrorListenerImplementor.__IsEmpty,
						__v => SetErrorListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Passes this manager as the sender that event handlers receive.
		/// </summary>
		Alrinor.Disto.Listeners.IErrorListenerImplementor __CreateIErrorListenerImplementor ()
		{
			return new Alrinor.Disto.Listeners.IErrorListenerImplementor (this);
		}

		/// <summary>
		/// Weak slot for the found-device implementor, managed by EventHelper in the same way as
		/// the error-listener slot.
		/// </summary>
		WeakReference weak_implementor_SetFoundAvailableDeviceListener;

		public event EventHandler<FoundAvailableDeviceEventArgs> FoundAvailableDevice {
			add {
				// The first subscriber creates the implementor and installs it on the Java side
				// through SetFoundAvailableDeviceListener. Later subscribers only extend its
				// Handler.
				EventHelper.AddEventHandler<IFoundAvailableDeviceListener, IFoundAvailableDeviceListenerImplementor> (
						ref weak_implementor_SetFoundAvailableDeviceListener,
						__CreateIFoundAvailableDeviceListenerImplementor,
						SetFoundAvailableDeviceListener,
						__h => __h.Handler += value);
			}
			remove {
				// When the last handler is removed, __IsEmpty returns true and the Java listener
				// is set to null, so Java stops calling back.
				EventHelper.RemoveEventHandler<IFoundAvailableDeviceListener, IFoundAvailableDeviceListenerImplementor> (
						ref weak_implementor_SetFoundAvailableDeviceListener,
						IFoundAvailableDeviceListenerImplementor.__IsEmpty,
						__v => SetFoundAvailableDeviceListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// The implementor keeps this manager as its sender, so FoundAvailableDevice handlers
		/// receive the manager.
		/// </summary>
		IFoundAvailableDeviceListenerImplementor __CreateIFoundAvailableDeviceListenerImplementor ()
		{
			return new IFoundAvailableDeviceListenerImplementor (this);
		}

		/// <summary>
		/// Managed view of the Java nested listener interface. The third Register argument names
		/// the invoker type that wraps Java implementations of it.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/DeviceManager$FoundAvailableDeviceListener", "", "Alrinor.Disto.Devices.DeviceManager/IFoundAvailableDeviceListenerInvoker")]
		public interface IFoundAvailableDeviceListener : IJavaObject, IDisposable {

			/// <summary>
			/// The connector points at the handler inside the invoker, which lets Java call a
			/// managed implementation of this method.
			/// </summary>
			[Register ("onAvailableDeviceFound", "(Lch/alrinor/sdk/Devices/Device;)V", "GetOnAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_Handler:Alrinor.Disto.Devices.DeviceManager/IFoundAvailableDeviceListenerInvoker, Alrinor.Disto")]
			void OnAvailableDeviceFound (Device device);
		}

		/// <summary>
		/// Wraps a Java object that implements the listener, so managed code can call it through
		/// IFoundAvailableDeviceListener.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/DeviceManager$FoundAvailableDeviceListener", DoNotGenerateAcw=true)]
		internal class IFoundAvailableDeviceListenerInvoker : Java.Lang.Object, IFoundAvailableDeviceListener {

			/// <summary>
			/// Separate lookup table for the listener interface. Its class handle, exposed below as
			/// java_class_ref, is what Validate checks against.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Devices/DeviceManager$FoundAvailableDeviceListener", typeof (IFoundAvailableDeviceListenerInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns this instance's own global class reference rather than the interface's
			/// class, so the value is meaningful only between the constructor and Dispose.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the concrete Java class of the wrapped object. It is set in the
			/// constructor, released in Dispose, and used to look up the method ID.
			/// </summary>
			IntPtr class_ref;

			public static IFoundAvailableDeviceListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				// Returns the registered managed peer for the handle when there is one; otherwise
				// the runtime creates this invoker around it.
				return Java.Lang.Object.GetObject<IFoundAvailableDeviceListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle. An object that does not implement
			/// the interface is rejected with an InvalidCastException that names its actual Java
			/// class, and no wrapper is created.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Devices.DeviceManager.FoundAvailableDeviceListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The global class reference is deleted only while it is non-zero, and it is
				// zeroed afterwards, so a second Dispose does not delete it again.
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IFoundAvailableDeviceListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is promoted to a global
				// reference so it stays valid after this call returns.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local class reference is freed once the global copy exists.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_;
			static Delegate GetOnAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_Handler ()
			{
				if (cb_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_ == null)
					cb_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_);
				return cb_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_;
			}

			/// <summary>
			/// Lets Java invoke a managed implementation through this invoker's handler. The device
			/// handle is borrowed, not owned.
			/// </summary>
			static void n_OnAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_ (IntPtr jnienv, IntPtr native__this, IntPtr native_device)
			{
				var __this = Java.Lang.Object.GetObject<IFoundAvailableDeviceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var device = Java.Lang.Object.GetObject<Device> (native_device, JniHandleOwnership.DoNotTransfer);
				__this.OnAvailableDeviceFound (device);
			}

			/// <summary>
			/// Method ID cached per invoker on the first call and looked up on the concrete class,
			/// so later calls skip the lookup.
			/// </summary>
			IntPtr id_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_;
			public unsafe void OnAvailableDeviceFound (Device device)
			{
				if (id_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_ == IntPtr.Zero)
					id_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_ = JNIEnv.GetMethodID (class_ref, "onAvailableDeviceFound", "(Lch/alrinor/sdk/Devices/Device;)V");
				// Builds a one-slot JValue buffer for the device handle, with Java null for a null
				// device.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (device == null ? IntPtr.Zero : device.Handle);
				// A virtual JNI call, so the Java object's own implementation of
				// onAvailableDeviceFound runs.
				JNIEnv.CallVoidMethod (Handle, id_onAvailableDeviceFound_Lch_alrinor_sdk_Devices_Device_, __args);
			}
		}

		/// <summary>
		/// Carries the device reported by the Java callback to FoundAvailableDevice handlers.
		/// </summary>
		public class FoundAvailableDeviceEventArgs : EventArgs {

			Device device;

			public FoundAvailableDeviceEventArgs (Device device)
			{
				this.device = device;
			}
		}

		/// <summary>
		/// Java-side listener object created from managed code. When Java calls
		/// onAvailableDeviceFound on it, it raises Handler with the stored sender.
		/// </summary>
		[Register ("mono/ch/alrinor/sdk/Devices/DeviceManager_FoundAvailableDeviceListenerImplementor")]
		internal sealed class IFoundAvailableDeviceListenerImplementor : Java.Lang.Object, IFoundAvailableDeviceListener {

			object sender;

			/// <summary>
			/// StartCreateInstance allocates the Java object for the no-argument constructor, and
			/// the base constructor takes over that local reference. FinishCreateInstance then runs
			/// the Java constructor on the handle.
			/// </summary>
			public IFoundAvailableDeviceListenerImplementor (object sender)
				: base (
					JNIEnv.StartCreateInstance ("mono/ch/alrinor/sdk/Devices/DeviceManager_FoundAvailableDeviceListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				JNIEnv.FinishCreateInstance (Handle, "()V");
				// The sender is stored after the Java object exists, and it is passed to every
				// handler invocation.
				this.sender = sender;
			}

			/// <summary>
			/// Multicast delegate of subscribers. EventHelper adds and removes handlers here, and
			/// null means none are left.
			/// </summary>
			public EventHandler<FoundAvailableDeviceEventArgs> Handler;

			public void OnAvailableDeviceFound (Device device)
			{
				// Copies Handler to a local variable first, so a handler removed on another thread
				// between the null check and the call cannot trigger a null invocation.
				var __h = Handler;
				if (__h != null)
					__h (sender, new FoundAvailableDeviceEventArgs (device));
			}

			/// <summary>
			/// EventHelper calls this after a removal; a true result means the Java listener can be
			/// cleared. value must not be null, because its Handler is read directly.
			/// </summary>
			internal static bool __IsEmpty (IFoundAvailableDeviceListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	}
}
