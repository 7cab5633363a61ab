/*
 * Lets managed code use a Java connection-manager class through JNI and lets managed subclasses
 * override its methods. Calls from C# go out through the shared _members table, which finds each
 * Java method or field by a "name.signature" key, then converts arguments and results between
 * managed peers and JNI handles. Calls from Java come back through pairs of static members: a
 * Get…Handler connector builds and caches a delegate, and its n_ method finds the managed peer for
 * the Java object and calls the matching virtual or abstract member. Nested invokers do the same
 * for Java listener objects, and a nested class wraps the Java connection-state enum.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Connection {
	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager", DoNotGenerateAcw=true)]
	public abstract class BaseConnectionManager : global::Java.Lang.Object {

		/// <summary>
		/// Every instance method and field access in this class goes through this table, keyed by
		/// "javaName.signature" strings exactly as Java declares them. A key that does not match
		/// the Java class fails only when that member is first used, not when the class loads. The
		/// managed type passed here lets the table tell a call on this exact class from a call on a
		/// managed subclass, which decides between virtual and non-virtual dispatch.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager", typeof (BaseConnectionManager));

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getBluetoothDevice' and count(parameter)=0]"
		public virtual unsafe global::Android.Bluetooth.BluetoothDevice BluetoothDevice {
			// The third Register argument names the static connector that the runtime looks up by
			// name when a managed subclass overrides this getter. Renaming the connector, or
			// changing the Java name or signature on only one side, breaks the route from Java
			// into the override while calls from C# keep working.
			[Register ("getBluetoothDevice", "()Landroid/bluetooth/BluetoothDevice;", "GetGetBluetoothDeviceHandler")]
			get {
				// InvokeVirtualObjectMethod returns a JNI local reference, valid only on this
				// thread until the current native frame ends. The next line must either take
				// ownership of it or free it.
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getBluetoothDevice.()Landroid/bluetooth/BluetoothDevice;", this, null);
				// TransferLocalRef hands the local reference to GetObject, which takes ownership
				// and releases it. The result is the managed peer already registered for that Java
				// object if one exists, otherwise a new wrapper around it.
				return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setBluetoothDevice", "(Landroid/bluetooth/BluetoothDevice;)V", "GetSetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_Handler")]
			set {
				// The argument block is stack memory that lasts only for this call. That is enough
				// because JNI reads the arguments during the call and keeps no pointer to them.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null device reaches Java as a null reference (IntPtr.Zero). Otherwise the
				// handle of the existing peer is borrowed, so this setter creates no reference and
				// frees none.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// When the managed object is an instance of a managed subclass, the member table
				// makes a non-virtual call to the Java setter. A managed override that calls base
				// therefore reaches the Java implementation instead of looping back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBluetoothDevice.(Landroid/bluetooth/BluetoothDevice;)V", this, __args);
			}
		}

		/// <summary>
		/// Factory passed to the Error event's add accessor. It builds the Java-visible listener
		/// object that forwards Java error callbacks to the handlers attached through that event,
		/// with this manager passed to the implementor's constructor.
		/// </summary>
		global::Alrinor.Disto.Listeners.IErrorListenerImplementor __CreateIErrorListenerImplementor ()
		{
			return new global::Alrinor.Disto.Listeners.IErrorListenerImplementor (this);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getErrorListener' and count(parameter)=0]"
		public virtual unsafe global::Alrinor.Disto.Listeners.IErrorListener ErrorListener {
			[Register ("getErrorListener", "()Lch/alrinor/sdk/Listeners/ErrorListener;", "GetGetErrorListenerHandler")]
			get {
				// The same marshalling as the BluetoothDevice getter. The listener returned may be
				// a managed object set earlier, or an invoker around a Java-only listener.
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getErrorListener.()Lch/alrinor/sdk/Listeners/ErrorListener;", this, null);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setErrorListener", "(Lch/alrinor/sdk/Listeners/ErrorListener;)V", "GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The explicit cast reads the handle from the peer behind the interface. An
				// IErrorListener implementation that is not a Java.Lang.Object throws
				// InvalidCastException here before Java is called.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// This replaces whatever listener the Java object held, including one installed by
				// the Error event. The event and this property share one Java slot.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setErrorListener.(Lch/alrinor/sdk/Listeners/ErrorListener;)V", this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='hasNewBleService' and count(parameter)=0]"
		public virtual unsafe bool HasNewBleService {
			// Read-only in C# because only hasNewBleService is bound, so a subclass can override
			// the getter but there is no setter to pair with it.
			[Register ("hasNewBleService", "()Z", "GetHasNewBleServiceHandler")]
			get {
				// A Java boolean comes back as a plain bool, so there is no reference to own or
				// release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasNewBleService.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getIP' and count(parameter)=0]"
		public virtual unsafe string IP {
			[Register ("getIP", "()Ljava/lang/String;", "GetGetIPHandler")]
			get {
				// The Java string arrives as a local reference that the next line consumes.
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getIP.()Ljava/lang/String;", this, null);
				// GetString copies the Java characters into a managed string and, with
				// TransferLocalRef, frees the local reference. A null Java string gives null.
				return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setIP", "(Ljava/lang/String;)V", "GetSetIP_Ljava_lang_String_Handler")]
			set {
				// NewString allocates a new JNI local reference, or IntPtr.Zero for a null value,
				// and that reference must be deleted afterwards. Local references are limited per
				// native frame, so a thread that calls this setter many times without returning to
				// Java would build them up if they were kept.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// The Java setter sees its own copy of the characters, so later changes on
					// either side are not shared.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setIP.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Runs even when the Java setter throws, so the local string reference is
					// freed on every path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='isDiscoverServicesIsRunning' and count(parameter)=0]"
		public virtual unsafe bool IsDiscoverServicesIsRunning {
			[Register ("isDiscoverServicesIsRunning", "()Z", "GetIsDiscoverServicesIsRunningHandler")]
			get {
				// Queried through Java every time, so the value reflects the Java object's state
				// at the moment of the call and is never cached on the managed side.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDiscoverServicesIsRunning.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getSSID' and count(parameter)=0]"
		public virtual unsafe string SSID {
			[Register ("getSSID", "()Ljava/lang/String;", "GetGetSSIDHandler")]
			get {
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSSID.()Ljava/lang/String;", this, null);
				// Same marshalling as the IP getter: the Java string is copied and its local
				// reference freed, and null stays null.
				return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setSSID", "(Ljava/lang/String;)V", "GetSetSSID_Ljava_lang_String_Handler")]
			set {
				// As in the IP setter, each call makes exactly one local string reference and
				// frees it in the finally block below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSSID.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getState' and count(parameter)=0]"
		public virtual unsafe global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState State {
			// Read-only in C#; state changes go through SetState further down, which also takes a
			// boolean flag.
			[Register ("getState", "()Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;", "GetGetStateHandler")]
			get {
				// The Java enum constant comes back as a local reference, consumed by the next
				// line.
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getState.()Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;", this, null);
				// Each read makes a fresh JNI call and resolves the Java constant again through
				// GetObject, so the value is read at the time of each call.
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='bleReceivedDataListener']"
		[Register ("bleReceivedDataListener")]
		public BaseConnectionManager.IBleReceivedDataListener BleReceivedDataListener {
			// Unlike the properties above, this reads the Java field directly by field ID. No Java
			// getter runs, and a Java subclass cannot intercept the read.
			get { return global::Java.Lang.Object.GetObject<BaseConnectionManager.IBleReceivedDataListener> (_members.InstanceFields.GetObjectValue ("bleReceivedDataListener.Lch/alrinor/sdk/connection/BaseConnectionManager$BleReceivedDataListener;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// ToLocalJniHandle creates a new local reference for the listener, or IntPtr.Zero
				// for null, which clears the field.
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// After SetValue the Java field holds its own reference to the listener, so
					// the local one can be deleted without the field losing its value.
					_members.InstanceFields.SetValue ("bleReceivedDataListener.Lch/alrinor/sdk/connection/BaseConnectionManager$BleReceivedDataListener;", this, new JniObjectReference (value_jnienv));
				} finally {
					// Deleted in finally so the local reference is freed even when the field write
					// throws.
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='connectionListener']"
		[Register ("connectionListener")]
		public BaseConnectionManager.IConnectionListener ConnectionListener {
			// Direct field read with no Java method call. A listener stored here by Java or by the
			// setter is returned as-is, or null if none is set.
			get { return global::Java.Lang.Object.GetObject<BaseConnectionManager.IConnectionListener> (_members.InstanceFields.GetObjectValue ("connectionListener.Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionListener;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// The write goes straight into the Java field. Nothing in this class notifies
					// the old listener that it has been replaced.
					_members.InstanceFields.SetValue ("connectionListener.Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionListener;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='context']"
		[Register ("context")]
		public global::Android.Content.Context Context {
			// This property only assigns or reads the Java field. SetContext further down calls
			// the Java setContext method instead, so the two routes are not interchangeable when
			// that method does more than store the value.
			get { return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceFields.GetObjectValue ("context.Landroid/content/Context;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// The Java field keeps its own reference to the Context after this write.
					// Storing a short-lived Context here keeps it reachable from Java for as long
					// as the manager holds it.
					_members.InstanceFields.SetValue ("context.Landroid/content/Context;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='currentBluetoothGatt']"
		[Register ("currentBluetoothGatt")]
		protected global::Android.Bluetooth.BluetoothGatt CurrentBluetoothGatt {
			// Protected, so only subclasses can read or replace the GATT handle the Java object
			// keeps. Each read builds or finds a BluetoothGatt peer around the current field
			// value.
			get { return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGatt> (_members.InstanceFields.GetObjectValue ("currentBluetoothGatt.Landroid/bluetooth/BluetoothGatt;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Assigning null clears the Java field; it does not close or disconnect the
					// GATT object previously stored there.
					_members.InstanceFields.SetValue ("currentBluetoothGatt.Landroid/bluetooth/BluetoothGatt;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='eventSocket']"
		[Register ("eventSocket")]
		protected global::Java.Net.Socket EventSocket {
			// Protected access to the Java socket field used for events. Reading it neither opens
			// nor checks the socket.
			get { return global::Java.Lang.Object.GetObject<global::Java.Net.Socket> (_members.InstanceFields.GetObjectValue ("eventSocket.Ljava/net/Socket;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Replacing the field does not close the socket that was stored before, so a
					// subclass that swaps sockets must close the old one itself.
					_members.InstanceFields.SetValue ("eventSocket.Ljava/net/Socket;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='findTimer']"
		[Register ("findTimer")]
		protected global::Java.Util.Timer FindTimer {
			// Returns a wrapper around the Java Timer held in the field, or null if the field is
			// empty. Reading it neither starts nor cancels the timer.
			get { return global::Java.Lang.Object.GetObject<global::Java.Util.Timer> (_members.InstanceFields.GetObjectValue ("findTimer.Ljava/util/Timer;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Storing a new Timer here leaves any previously stored Timer running, because
					// only the field reference changes.
					_members.InstanceFields.SetValue ("findTimer.Ljava/util/Timer;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='scanDevicesListener']"
		[Register ("scanDevicesListener")]
		public BaseConnectionManager.IScanDevicesListener ScanDevicesListener {
			// Direct field access to the scan listener. The Java class calls this listener with
			// the device-found callbacks that the ScanDevicesListener invoker below forwards.
			get { return global::Java.Lang.Object.GetObject<BaseConnectionManager.IScanDevicesListener> (_members.InstanceFields.GetObjectValue ("scanDevicesListener.Lch/alrinor/sdk/connection/BaseConnectionManager$ScanDevicesListener;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Same ownership rule as the other object fields: the field keeps its own
					// reference and the local one is released in finally.
					_members.InstanceFields.SetValue ("scanDevicesListener.Lch/alrinor/sdk/connection/BaseConnectionManager$ScanDevicesListener;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		/// <summary>
		/// The JNI class handle is owned by the member table. Callers may pass it to JNI but must
		/// not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Exposes the shared member table so that base Java.Lang.Object code resolves members
		/// against this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares an instance's managed type with ThresholdType. When they differ, as
		/// for a managed subclass, it calls the Java methods of ThresholdClass non-virtually.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer value says
		/// whether this peer takes over the passed reference. No Java constructor runs on this
		/// path.
		/// </summary>
		protected BaseConnectionManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/constructor[@name='BaseConnectionManager' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BaseConnectionManager (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";

			// A handle is already set when this instance was created from the Java side and is
			// only now getting its managed peer. Returning here keeps a second Java object from
			// being created for it.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Context reaches the Java constructor as a Java null; otherwise the Context
			// peer's handle is borrowed for the call.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Passing GetType() makes a managed subclass get an instance of its own Java wrapper
			// class, not this abstract class, which Java could not create directly.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			// The handle is bound to this peer before the Java constructor body runs. If that
			// constructor calls a method that a managed subclass overrides, the callback can find
			// this peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above, with the same arguments.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Delegates built by the connectors below, one per Java method that a managed subclass can
		/// override. Each is created on the first request and then reused, so the runtime registers
		/// the same delegate for every subclass.
		/// </summary>
		static Delegate cb_getBluetoothDevice;
		static Delegate cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_;
		static Delegate cb_getErrorListener;
		static Delegate cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
		static Delegate cb_hasNewBleService;
		static Delegate cb_getIP;
		static Delegate cb_setIP_Ljava_lang_String_;
		static Delegate cb_isDiscoverServicesIsRunning;
		static Delegate cb_getSSID;
		static Delegate cb_setSSID_Ljava_lang_String_;
		static Delegate cb_getState;
		static Delegate cb_checkConnectionMethodsAvailable;
		static Delegate cb_connect;
		static Delegate cb_connectEventChannel_Ljava_lang_String_;
		static Delegate cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_;
		static Delegate cb_connectToDevice;
		static Delegate cb_connectToResponseChannel_Ljava_lang_String_;
		static Delegate cb_disconnectLiveChannel;
		static Delegate cb_disconnectedACLBluetoothDevice_Ljava_lang_String_;
		static Delegate cb_enableFunctionality;
		static Delegate cb_findAvailableDevices;
		static Delegate cb_foundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_foundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
		static Delegate cb_foundAvailableHotspotDevice_Ljava_lang_String_;
		static Delegate cb_foundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_getisSocketConnected;
		static Delegate cb_killConnection;
		static Delegate cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		static Delegate cb_readModelCharacteristic;
		static Delegate cb_registerReceivers_Landroid_content_Context_;
		static Delegate cb_sendCommand_Lch_alrinor_sdk_commands_Command_;
		static Delegate cb_setConnectionParameters_arrayLjava_lang_Object_;
		static Delegate cb_setContext_Landroid_content_Context_;
		static Delegate cb_setState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z;
		static Delegate cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		static Delegate cb_stopDiscovery;
		static Delegate cb_stopScan;
		static Delegate cb_unregisterReceivers;
		static Delegate cb_verifyConnection_Ljava_lang_String_;

		/// <summary>
		/// Connector found by name from the Register attribute on the getter. The runtime calls it
		/// while registering a managed subclass's overrides, and the delegate it returns becomes
		/// the JNI native for getBluetoothDevice in that subclass's Java wrapper.
		/// </summary>
		static Delegate GetGetBluetoothDeviceHandler ()
		{
			if (cb_getBluetoothDevice == null)
				cb_getBluetoothDevice = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBluetoothDevice);
			return cb_getBluetoothDevice;
		}

		/// <summary>
		/// Entry point from Java for a managed override. DoNotTransfer is used because native__this
		/// belongs to the caller's frame, and the peer lookup must not free it.
		/// </summary>
		static IntPtr n_GetBluetoothDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The property call dispatches virtually to the subclass override. Its result is
			// returned as a new local reference, which Java then owns; null returns IntPtr.Zero.
			return JNIEnv.ToLocalJniHandle (__this.BluetoothDevice);
		}

		static Delegate GetSetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_Handler ()
		{
			if (cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ == null)
				cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_);
			return cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_;
		}

		static void n_SetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is borrowed the same way as the receiver: the device wrapper does not
			// take over the reference, so Java's argument stays valid after this returns.
			global::Android.Bluetooth.BluetoothDevice p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BluetoothDevice = p0;
		}

		static Delegate GetGetErrorListenerHandler ()
		{
			if (cb_getErrorListener == null)
				cb_getErrorListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorListener);
			return cb_getErrorListener;
		}

		static IntPtr n_GetErrorListener (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is returned to Java as a new local reference, whether it is a managed
			// implementation or an invoker around a Java object.
			return JNIEnv.ToLocalJniHandle (__this.ErrorListener);
		}

		static Delegate GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler ()
		{
			if (cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ == null)
				cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_);
			return cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
		}

		static void n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Listeners.IErrorListener p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigns through the virtual property, so a subclass override of the setter sees
			// every assignment made from Java.
			__this.ErrorListener = p0;
		}

		static Delegate GetHasNewBleServiceHandler ()
		{
			if (cb_hasNewBleService == null)
				cb_hasNewBleService = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasNewBleService);
			return cb_hasNewBleService;
		}

		static bool n_HasNewBleService (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// jboolean maps directly to bool, so no references need handling in either direction.
			return __this.HasNewBleService;
		}

		static Delegate GetGetIPHandler ()
		{
			if (cb_getIP == null)
				cb_getIP = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIP);
			return cb_getIP;
		}

		static IntPtr n_GetIP (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString makes a local reference that becomes the return value. Java takes it over
			// when the native method returns, so unlike in the setter it is not deleted here.
			return JNIEnv.NewString (__this.IP);
		}

		static Delegate GetSetIP_Ljava_lang_String_Handler ()
		{
			if (cb_setIP_Ljava_lang_String_ == null)
				cb_setIP_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetIP_Ljava_lang_String_);
			return cb_setIP_Ljava_lang_String_;
		}

		static void n_SetIP_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the characters and leaves Java's argument
			// reference alone, since the caller still owns it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.IP = p0;
		}

		static Delegate GetIsDiscoverServicesIsRunningHandler ()
		{
			if (cb_isDiscoverServicesIsRunning == null)
				cb_isDiscoverServicesIsRunning = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDiscoverServicesIsRunning);
			return cb_isDiscoverServicesIsRunning;
		}

		static bool n_IsDiscoverServicesIsRunning (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDiscoverServicesIsRunning;
		}

		static Delegate GetGetSSIDHandler ()
		{
			if (cb_getSSID == null)
				cb_getSSID = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSSID);
			return cb_getSSID;
		}

		static IntPtr n_GetSSID (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same as the IP callback: a null SSID from the override goes back to Java as a null
			// string.
			return JNIEnv.NewString (__this.SSID);
		}

		static Delegate GetSetSSID_Ljava_lang_String_Handler ()
		{
			if (cb_setSSID_Ljava_lang_String_ == null)
				cb_setSSID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSSID_Ljava_lang_String_);
			return cb_setSSID_Ljava_lang_String_;
		}

		static void n_SetSSID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SSID = p0;
		}

		static Delegate GetGetStateHandler ()
		{
			if (cb_getState == null)
				cb_getState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetState);
			return cb_getState;
		}

		static IntPtr n_GetState (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The enum constant from the override goes back as a new local reference. A null state
			// is returned to Java as null.
			return JNIEnv.ToLocalJniHandle (__this.State);
		}

		static Delegate GetCheckConnectionMethodsAvailableHandler ()
		{
			if (cb_checkConnectionMethodsAvailable == null)
				cb_checkConnectionMethodsAvailable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckConnectionMethodsAvailable);
			return cb_checkConnectionMethodsAvailable;
		}

		/// <summary>
		/// Java calls checkConnectionMethodsAvailable on a managed subclass's wrapper land here.
		/// The C# member is abstract, so every managed subclass has to supply the result.
		/// </summary>
		static bool n_CheckConnectionMethodsAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckConnectionMethodsAvailable ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='checkConnectionMethodsAvailable' and count(parameter)=0]"
		[Register ("checkConnectionMethodsAvailable", "()Z", "GetCheckConnectionMethodsAvailableHandler")]
		public abstract bool CheckConnectionMethodsAvailable ();

		static Delegate GetConnectHandler ()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Connect);
			return cb_connect;
		}

		/// <summary>
		/// Reaches the subclass's Connect override. Any exception it throws is raised in the Java
		/// caller of connect.
		/// </summary>
		static void n_Connect (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Connect ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler")]
		public abstract void Connect ();

		static Delegate GetConnectEventChannel_Ljava_lang_String_Handler ()
		{
			if (cb_connectEventChannel_Ljava_lang_String_ == null)
				cb_connectEventChannel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConnectEventChannel_Ljava_lang_String_);
			return cb_connectEventChannel_Ljava_lang_String_;
		}

		/// <summary>
		/// Routes Java calls of connectEventChannel into the managed virtual, so a subclass
		/// override handles them.
		/// </summary>
		static void n_ConnectEventChannel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed string is a copy, so the override may keep it after Java's argument
			// reference goes away.
			__this.ConnectEventChannel (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='connectEventChannel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("connectEventChannel", "(Ljava/lang/String;)V", "GetConnectEventChannel_Ljava_lang_String_Handler")]
		public virtual unsafe void ConnectEventChannel (string p0)
		{
			// The string reaches Java as a new local reference, or as a Java null when p0 is null,
			// and is freed in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Non-virtual when called on a managed subclass, as for the other members, so
				// base.ConnectEventChannel inside an override runs the Java body.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("connectEventChannel.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_Handler ()
		{
			if (cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ == null)
				cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_);
			return cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_;
		}

		static void n_ConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// LiveImageSpeed is a Java object type, so the argument is resolved to its managed
			// peer rather than converted to a number.
			global::Alrinor.Disto.Devices.Device.LiveImageSpeed p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConnectLiveChannel (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='connectLiveChannel' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Devices.Device.LiveImageSpeed']]"
		[Register ("connectLiveChannel", "(Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;)V", "GetConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_Handler")]
		public virtual unsafe void ConnectLiveChannel (global::Alrinor.Disto.Devices.Device.LiveImageSpeed p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The speed value's handle is borrowed; a null speed is passed to Java as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("connectLiveChannel.(Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;)V", this, __args);
		}

		static Delegate GetConnectToDeviceHandler ()
		{
			if (cb_connectToDevice == null)
				cb_connectToDevice = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ConnectToDevice);
			return cb_connectToDevice;
		}

		static void n_ConnectToDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The C# method is protected, but Java code can still call connectToDevice on the
			// object. This entry point lets such calls reach the subclass's protected override.
			__this.ConnectToDevice ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='connectToDevice' and count(parameter)=0]"
		[Register ("connectToDevice", "()V", "GetConnectToDeviceHandler")]
		protected abstract void ConnectToDevice ();

		static Delegate GetConnectToResponseChannel_Ljava_lang_String_Handler ()
		{
			if (cb_connectToResponseChannel_Ljava_lang_String_ == null)
				cb_connectToResponseChannel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConnectToResponseChannel_Ljava_lang_String_);
			return cb_connectToResponseChannel_Ljava_lang_String_;
		}

		static void n_ConnectToResponseChannel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Same borrowing rule as the other string callbacks: Java keeps its argument and the
			// override gets a managed copy.
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConnectToResponseChannel (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='connectToResponseChannel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("connectToResponseChannel", "(Ljava/lang/String;)V", "GetConnectToResponseChannel_Ljava_lang_String_Handler")]
		public virtual unsafe void ConnectToResponseChannel (string p0)
		{
			// One local reference per call, released in finally even when connectToResponseChannel
			// throws in Java.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("connectToResponseChannel.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetDisconnectLiveChannelHandler ()
		{
			if (cb_disconnectLiveChannel == null)
				cb_disconnectLiveChannel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisconnectLiveChannel);
			return cb_disconnectLiveChannel;
		}

		static void n_DisconnectLiveChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes Java calls of disconnectLiveChannel into the managed virtual, so an override
			// runs before, or instead of, the Java body.
			__this.DisconnectLiveChannel ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='disconnectLiveChannel' and count(parameter)=0]"
		[Register ("disconnectLiveChannel", "()V", "GetDisconnectLiveChannelHandler")]
		public virtual unsafe void DisconnectLiveChannel ()
		{
			// No arguments, so nothing is allocated; the null argument pointer is accepted for a
			// parameterless Java method.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("disconnectLiveChannel.()V", this, null);
		}

		static Delegate GetDisconnectedACLBluetoothDevice_Ljava_lang_String_Handler ()
		{
			if (cb_disconnectedACLBluetoothDevice_Ljava_lang_String_ == null)
				cb_disconnectedACLBluetoothDevice_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisconnectedACLBluetoothDevice_Ljava_lang_String_);
			return cb_disconnectedACLBluetoothDevice_Ljava_lang_String_;
		}

		static void n_DisconnectedACLBluetoothDevice_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The string from Java is copied before the override runs; a null Java string arrives
			// as null.
			__this.DisconnectedACLBluetoothDevice (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='disconnectedACLBluetoothDevice' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("disconnectedACLBluetoothDevice", "(Ljava/lang/String;)V", "GetDisconnectedACLBluetoothDevice_Ljava_lang_String_Handler")]
		public virtual unsafe void DisconnectedACLBluetoothDevice (string p0)
		{
			// Same marshalling as ConnectEventChannel: a single string argument made into a local
			// reference and released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("disconnectedACLBluetoothDevice.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetEnableFunctionalityHandler ()
		{
			if (cb_enableFunctionality == null)
				cb_enableFunctionality = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnableFunctionality);
			return cb_enableFunctionality;
		}

		static void n_EnableFunctionality (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// EnableFunctionality is abstract in C#, so a managed subclass must implement it, and
			// Java calls on that subclass land here.
			__this.EnableFunctionality ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='enableFunctionality' and count(parameter)=0]"
		[Register ("enableFunctionality", "()V", "GetEnableFunctionalityHandler")]
		public abstract void EnableFunctionality ();

		static Delegate GetFindAvailableDevicesHandler ()
		{
			if (cb_findAvailableDevices == null)
				cb_findAvailableDevices = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_FindAvailableDevices);
			return cb_findAvailableDevices;
		}

		static void n_FindAvailableDevices (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FindAvailableDevices is abstract, so each managed subclass supplies its own search.
			// Results are reported back through the found-device methods further down.
			__this.FindAvailableDevices ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='findAvailableDevices' and count(parameter)=0]"
		[Register ("findAvailableDevices", "()V", "GetFindAvailableDevicesHandler")]
		public abstract void FindAvailableDevices ();

		static Delegate GetFoundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_foundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_foundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_FoundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_);
			return cb_foundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_FoundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both strings are copied into managed strings before the override is called, and both
			// keep their Java null if null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.FoundAvailableApDevice (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='foundAvailableApDevice' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("foundAvailableApDevice", "(Ljava/lang/String;Ljava/lang/String;)V", "GetFoundAvailableApDevice_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void FoundAvailableApDevice (string p0, string p1)
		{
			// The two Java strings are made in argument order, so __args[0] and __args[1] match
			// the Java parameter order.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("foundAvailableApDevice.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Both local references are released in the finally block, whether or not the Java
				// call threw.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetFoundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler ()
		{
			if (cb_foundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ == null)
				cb_foundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, bool>) n_FoundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ);
			return cb_foundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
		}

		static void n_FoundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, bool p3)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The device arrives as a Java object and is resolved to its managed peer. The two
			// flags pass through as plain bools.
			global::Android.Bluetooth.BluetoothDevice p1 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.FoundAvailableBluetoothDevice (p0, p1, p2, p3);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='foundAvailableBluetoothDevice' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.bluetooth.BluetoothDevice'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[Register ("foundAvailableBluetoothDevice", "(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V", "GetFoundAvailableBluetoothDevice_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler")]
		public virtual unsafe void FoundAvailableBluetoothDevice (string p0, global::Android.Bluetooth.BluetoothDevice p1, bool p2, bool p3)
		{
			// Only the string needs a new local reference. The device borrows its peer's handle,
			// and the two flags are passed as jboolean values.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Flag order matters: p2 and p3 fill the two Z slots of the signature in that
				// order.
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("foundAvailableBluetoothDevice.(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V", this, __args);
			} finally {
				// Only native_p0 is deleted, because the device handle is borrowed from its peer
				// and owned elsewhere.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetFoundAvailableHotspotDevice_Ljava_lang_String_Handler ()
		{
			if (cb_foundAvailableHotspotDevice_Ljava_lang_String_ == null)
				cb_foundAvailableHotspotDevice_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FoundAvailableHotspotDevice_Ljava_lang_String_);
			return cb_foundAvailableHotspotDevice_Ljava_lang_String_;
		}

		static void n_FoundAvailableHotspotDevice_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Routes Java's single-string hotspot callback into the managed virtual.
			__this.FoundAvailableHotspotDevice (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='foundAvailableHotspotDevice' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("foundAvailableHotspotDevice", "(Ljava/lang/String;)V", "GetFoundAvailableHotspotDevice_Ljava_lang_String_Handler")]
		public virtual unsafe void FoundAvailableHotspotDevice (string p0)
		{
			// Same single-string pattern as FoundAvailableHotspotDevice's siblings: one local
			// reference, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("foundAvailableHotspotDevice.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetFoundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_foundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_foundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_FoundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_);
			return cb_foundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_FoundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Two strings copied from Java, in parameter order, then passed to the override.
			__this.FoundAvailableRndisDevice (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='foundAvailableRndisDevice' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("foundAvailableRndisDevice", "(Ljava/lang/String;Ljava/lang/String;)V", "GetFoundAvailableRndisDevice_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void FoundAvailableRndisDevice (string p0, string p1)
		{
			// Marshalled like FoundAvailableApDevice: two local strings created in order and both
			// freed in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("foundAvailableRndisDevice.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetGetisSocketConnectedHandler ()
		{
			if (cb_getisSocketConnected == null)
				cb_getisSocketConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetisSocketConnected);
			return cb_getisSocketConnected;
		}

		static bool n_GetisSocketConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's bool is returned straight to Java as a jboolean.
			return __this.GetisSocketConnected ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='getisSocketConnected' and count(parameter)=0]"
		[Register ("getisSocketConnected", "()Z", "GetGetisSocketConnectedHandler")]
		public virtual unsafe bool GetisSocketConnected ()
		{
			// Asks the Java object each time; nothing is cached on the managed side.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getisSocketConnected.()Z", this, null);
		}

		static Delegate GetKillConnectionHandler ()
		{
			if (cb_killConnection == null)
				cb_killConnection = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_KillConnection);
			return cb_killConnection;
		}

		static void n_KillConnection (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes Java's killConnection into the managed virtual, so a subclass can add its own
			// teardown and then call base.
			__this.KillConnection ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='killConnection' and count(parameter)=0]"
		[Register ("killConnection", "()V", "GetKillConnectionHandler")]
		public virtual unsafe void KillConnection ()
		{
			// A parameterless Java call; the base implementation runs in Java.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("killConnection.()V", this, null);
		}

		static Delegate GetPauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler ()
		{
			if (cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ == null)
				cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_);
			return cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		}

		static void n_PauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback may be a managed implementation or a Java object; GetObject yields
			// whichever managed view fits.
			global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PauseBTConnection (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='pauseBTConnection' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Devices.Device.BTConnectionCallback']]"
		[Register ("pauseBTConnection", "(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", "GetPauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler")]
		public virtual unsafe void PauseBTConnection (global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The cast needs the callback to be a Java.Lang.Object; any other
			// IBTConnectionCallback implementation throws InvalidCastException.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("pauseBTConnection.(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", this, __args);
		}

		static Delegate GetReadModelCharacteristicHandler ()
		{
			if (cb_readModelCharacteristic == null)
				cb_readModelCharacteristic = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ReadModelCharacteristic);
			return cb_readModelCharacteristic;
		}

		static bool n_ReadModelCharacteristic (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The subclass's answer goes back to Java unchanged as a boolean.
			return __this.ReadModelCharacteristic ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='readModelCharacteristic' and count(parameter)=0]"
		[Register ("readModelCharacteristic", "()Z", "GetReadModelCharacteristicHandler")]
		public virtual unsafe bool ReadModelCharacteristic ()
		{
			// Boolean result of the Java readModelCharacteristic.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("readModelCharacteristic.()Z", this, null);
		}

		static Delegate GetRegisterReceivers_Landroid_content_Context_Handler ()
		{
			if (cb_registerReceivers_Landroid_content_Context_ == null)
				cb_registerReceivers_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterReceivers_Landroid_content_Context_);
			return cb_registerReceivers_Landroid_content_Context_;
		}

		static void n_RegisterReceivers_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Context is borrowed from Java for the length of the call; a managed override
			// that stores it keeps the peer alive.
			__this.RegisterReceivers (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='registerReceivers' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("registerReceivers", "(Landroid/content/Context;)V", "GetRegisterReceivers_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterReceivers (global::Android.Content.Context p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Context is passed to Java as null, so the Java method decides what a missing
			// Context means.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("registerReceivers.(Landroid/content/Context;)V", this, __args);
		}

		static Delegate GetSendCommand_Lch_alrinor_sdk_commands_Command_Handler ()
		{
			if (cb_sendCommand_Lch_alrinor_sdk_commands_Command_ == null)
				cb_sendCommand_Lch_alrinor_sdk_commands_Command_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SendCommand_Lch_alrinor_sdk_commands_Command_);
			return cb_sendCommand_Lch_alrinor_sdk_commands_Command_;
		}

		static bool n_SendCommand_Lch_alrinor_sdk_commands_Command_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.Command p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Command> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Command is resolved to its managed peer and the override's bool result goes straight
			// back to Java.
			return __this.SendCommand (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='sendCommand' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.Command']]"
		[Register ("sendCommand", "(Lch/alrinor/sdk/commands/Command;)Z", "GetSendCommand_Lch_alrinor_sdk_commands_Command_Handler")]
		public virtual unsafe bool SendCommand (global::Alrinor.Disto.Commands.Command p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Command exposes Handle directly, so no cast through Java.Lang.Object is needed; a
			// null command reaches Java as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("sendCommand.(Lch/alrinor/sdk/commands/Command;)Z", this, __args);
		}

		static Delegate GetSetConnectionParameters_arrayLjava_lang_Object_Handler ()
		{
			if (cb_setConnectionParameters_arrayLjava_lang_Object_ == null)
				cb_setConnectionParameters_arrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConnectionParameters_arrayLjava_lang_Object_);
			return cb_setConnectionParameters_arrayLjava_lang_Object_;
		}

		static void n_SetConnectionParameters_arrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java Object[] into a new managed array of peers. A null Java
			// array gives null.
			global::Java.Lang.Object[] p0 = (global::Java.Lang.Object[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Object));
			// The override receives the managed copy, not a view onto the Java array.
			__this.SetConnectionParameters (p0);
			// Changes made by the override are written back into the Java array. Example: if the
			// override replaces element 0 of a two-element array, CopyArray stores that change in
			// native_p0 so the Java caller sees it. A null array skips the copy-back.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='setConnectionParameters' and count(parameter)=1 and parameter[1][@type='java.lang.Object...']]"
		[Register ("setConnectionParameters", "([Ljava/lang/Object;)V", "GetSetConnectionParameters_arrayLjava_lang_Object_Handler")]
		public abstract void SetConnectionParameters (params global::Java.Lang.Object[] p0);

		static Delegate GetSetContext_Landroid_content_Context_Handler ()
		{
			if (cb_setContext_Landroid_content_Context_ == null)
				cb_setContext_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContext_Landroid_content_Context_);
			return cb_setContext_Landroid_content_Context_;
		}

		static void n_SetContext_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Reaches SetContext as overridden in a managed subclass, so a subclass can see every
			// Context handed over by Java.
			__this.SetContext (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='setContext' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("setContext", "(Landroid/content/Context;)V", "GetSetContext_Landroid_content_Context_Handler")]
		public virtual unsafe void SetContext (global::Android.Content.Context p0)
		{
			// Calls the Java setContext method; the Context property further up only writes the
			// field.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setContext.(Landroid/content/Context;)V", this, __args);
		}

		static Delegate GetSetState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_ZHandler ()
		{
			if (cb_setState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z == null)
				cb_setState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z);
			return cb_setState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z;
		}

		static void n_SetState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The state constant arrives as a Java enum object and is resolved to a
			// ConnectionState peer; the flag passes through as a bool.
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetState (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='setState' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.connection.BaseConnectionManager.ConnectionState'] and parameter[2][@type='boolean']]"
		[Register ("setState", "(Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;Z)V", "GetSetState_Lch_alrinor_sdk_connection_BaseConnectionManager_ConnectionState_ZHandler")]
		public virtual unsafe void SetState (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState p0, bool p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null state reaches Java as null; a constant is passed by borrowing its handle.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setState.(Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;Z)V", this, __args);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='shouldScan']"
		[Register ("shouldScan")]
		protected bool ShouldScan {
			// A primitive boolean field read directly by field ID, with no reference handling. No
			// Java method runs.
			get { return _members.InstanceFields.GetBooleanValue ("shouldScan.Z", this); }
			// Writing sets the Java field directly; code in the Java class that reads shouldScan
			// sees the new value on its next read.
			set { _members.InstanceFields.SetValue ("shouldScan.Z", this, value); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='socket']"
		[Register ("socket")]
		protected global::Java.Net.Socket Socket {
			// Protected direct access to the socket field. Each read builds or finds a Socket peer
			// for the current value, or null when the field is empty.
			get { return global::Java.Lang.Object.GetObject<global::Java.Net.Socket> (_members.InstanceFields.GetObjectValue ("socket.Ljava/net/Socket;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Like the event socket, replacing this field does not close the socket stored
					// before.
					_members.InstanceFields.SetValue ("socket.Ljava/net/Socket;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		static Delegate GetStartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler ()
		{
			if (cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ == null)
				cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_);
			return cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		}

		static void n_StartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The callback is resolved from Java before StartBTConnection runs, whether it is a
			// managed implementation or a Java-only object.
			__this.StartBTConnection (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='startBTConnection' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Devices.Device.BTConnectionCallback']]"
		[Register ("startBTConnection", "(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", "GetStartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler")]
		public virtual unsafe void StartBTConnection (global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null callback reaches Java as null; the method itself decides how to handle it.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startBTConnection.(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", this, __args);
		}

		static Delegate GetStopDiscoveryHandler ()
		{
			if (cb_stopDiscovery == null)
				cb_stopDiscovery = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopDiscovery);
			return cb_stopDiscovery;
		}

		static void n_StopDiscovery (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// StopDiscovery is abstract, so each managed subclass provides its own way of stopping
			// discovery.
			__this.StopDiscovery ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='stopDiscovery' and count(parameter)=0]"
		[Register ("stopDiscovery", "()V", "GetStopDiscoveryHandler")]
		public abstract void StopDiscovery ();

		static Delegate GetStopScanHandler ()
		{
			if (cb_stopScan == null)
				cb_stopScan = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopScan);
			return cb_stopScan;
		}

		static void n_StopScan (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// StopScan is abstract as well; Java calls of stopScan on a managed subclass arrive
			// here.
			__this.StopScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='stopScan' and count(parameter)=0]"
		[Register ("stopScan", "()V", "GetStopScanHandler")]
		public abstract void StopScan ();

		static Delegate GetUnregisterReceiversHandler ()
		{
			if (cb_unregisterReceivers == null)
				cb_unregisterReceivers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnregisterReceivers);
			return cb_unregisterReceivers;
		}

		static void n_UnregisterReceivers (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes Java calls of unregisterReceivers to the managed virtual, so an override can
			// undo what its RegisterReceivers did.
			__this.UnregisterReceivers ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='unregisterReceivers' and count(parameter)=0]"
		[Register ("unregisterReceivers", "()V", "GetUnregisterReceiversHandler")]
		public virtual unsafe void UnregisterReceivers ()
		{
			// Parameterless Java call; the base implementation runs in Java.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("unregisterReceivers.()V", this, null);
		}

		static Delegate GetVerifyConnection_Ljava_lang_String_Handler ()
		{
			if (cb_verifyConnection_Ljava_lang_String_ == null)
				cb_verifyConnection_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_VerifyConnection_Ljava_lang_String_);
			return cb_verifyConnection_Ljava_lang_String_;
		}

		static bool n_VerifyConnection_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// VerifyConnection is abstract; the subclass gets a managed copy of the string and its
			// bool result goes back to Java.
			return __this.VerifyConnection (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/method[@name='verifyConnection' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("verifyConnection", "(Ljava/lang/String;)Z", "GetVerifyConnection_Ljava_lang_String_Handler")]
		public abstract bool VerifyConnection (string p0);

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager']/field[@name='wifiReceivedDataListener']"
		[Register ("wifiReceivedDataListener")]
		public BaseConnectionManager.IWifiReceivedDataListener WifiReceivedDataListener {
			// Direct field read of the Wi-Fi data listener; an empty field gives null.
			get { return global::Java.Lang.Object.GetObject<BaseConnectionManager.IWifiReceivedDataListener> (_members.InstanceFields.GetObjectValue ("wifiReceivedDataListener.Lch/alrinor/sdk/connection/BaseConnectionManager$WifiReceivedDataListener;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr value_jnienv = JNIEnv.ToLocalJniHandle (value);
				try {
					// Stores the listener straight into the Java field; the local reference is
					// released afterwards because the field keeps its own.
					_members.InstanceFields.SetValue ("wifiReceivedDataListener.Lch/alrinor/sdk/connection/BaseConnectionManager$WifiReceivedDataListener;", this, new JniObjectReference (value_jnienv));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnienv);
				}
			}
		}

		public event global::System.EventHandler<global::Alrinor.Disto.Listeners.ErrorEventArgs> Error {
			add {
				// On the first add, or after the previous implementor has been collected, this
				// creates an implementor through the factory and assigns it to ErrorListener,
				// which calls the Java setter. It then attaches the handler to the implementor.
				// Later adds reuse the live implementor and only attach handlers.
				global::Java.Interop.EventHelper.AddEventHandler<global::Alrinor.Disto.Listeners.IErrorListener, global::Alrinor.Disto.Listeners.IErrorListenerImplementor>( 
						ref weak_implementor___SetErrorListener,
						__CreateIErrorListenerImplementor,
						__v => { ErrorListener = __v; },
						__h => __h.Handler += value);
			}
			// Detaches the handler. When the implementor is left with no handlers, ErrorListener
			// is set to null, clearing the Java listener slot.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Alrinor.Disto.Listeners.IErrorListener, global::Alrinor.Disto.Listeners.IErrorListenerImplementor>(
						ref weak_implementor___SetErrorListener,
						global::Alrinor.Disto.Listeners.IErrorListenerImplementor.__IsEmpty,
						__v => { ErrorListener = null; },
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Weak, so this manager does not keep the implementor alive by itself. The Java listener
		/// slot, set through ErrorListener, is what holds it while handlers are attached.
		/// </summary>
		System.WeakReference weak_implementor___SetErrorListener;

		/// <summary>
		/// Wraps a Java object that implements BleReceivedDataListener and has no managed peer, so
		/// C# code can call it through IBleReceivedDataListener. The interface's Register attribute
		/// names this type as its invoker.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager$BleReceivedDataListener", DoNotGenerateAcw=true)]
		internal class IBleReceivedDataListenerInvoker : global::Java.Lang.Object, IBleReceivedDataListener {

			/// <summary>
			/// The interface's class, taken from the member table, used only for the instance check
			/// in Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete class, owned by this invoker and
			/// released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed view of a Java listener, reusing a registered peer when there is
			/// one.
			/// </summary>
			public static IBleReceivedDataListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IBleReceivedDataListener> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base constructor's argument, so an object of the wrong type is rejected
			/// before the base constructor runs. Example: a handle to a plain java.lang.Object
			/// throws InvalidCastException naming that object's class and the listener interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.connection.BaseConnectionManager.BleReceivedDataListener"));
				return handle;
			}

			/// <summary>
			/// Zeroing class_ref after the delete makes a second Dispose skip it, so the global
			/// reference is deleted only once.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference that would stop being valid after the
			/// current native frame. It is promoted to a global reference kept for the invoker's
			/// lifetime, and the local one is freed.
			/// </summary>
			public IBleReceivedDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate for Java-to-managed calls of onBleDataReceived on a managed class that
			/// implements the interface. The connector is found through the handler name in the
			/// interface method's Register attribute.
			/// </summary>
			static Delegate cb_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
#pragma warning disable 0169
			static Delegate GetOnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler ()
			{
				if (cb_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == null)
					cb_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_);
				return cb_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
			}

			/// <summary>
			/// Resolves the Java receiver as the interface, so a managed implementer's
			/// OnBleDataReceived runs. Both arguments are borrowed and resolved to peers.
			/// </summary>
			static void n_OnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IBleReceivedDataListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IBleReceivedDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.ErrorHandling.ErrorObject p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnBleDataReceived (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker, looked up on the first call and reused. It stays valid
			/// while the class is loaded, which the global class reference ensures.
			/// </summary>
			IntPtr id_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
			public unsafe void OnBleDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1)
			{
				// The lookup uses the concrete class, so the ID matches the wrapped object's own
				// implementation.
				if (id_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == IntPtr.Zero)
					id_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNIEnv.GetMethodID (class_ref, "onBleDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V");
				JValue* __args = stackalloc JValue [2];
				// Both objects are passed by borrowing their handles; a null ReceivedData or
				// ErrorObject reaches Java as null.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A plain virtual JNI call: the wrapped Java object's own onBleDataReceived runs.
				JNIEnv.CallVoidMethod  (Handle, id_onBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_, __args);
			}

			/// <summary>
			/// Initialised before first use because accessing java_class_ref, JniPeerMembers or
			/// ThresholdType triggers the static initialiser.
			/// </summary>
			static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager$BleReceivedDataListener", typeof (IBleReceivedDataListenerInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the concrete class of the wrapped object, not the interface, for the
			/// runtime's dispatch checks.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Wraps the Java enum of connection states. Each constant property reads the Java static
		/// field again on every access.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState", DoNotGenerateAcw=true)]
		public sealed class ConnectionState : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionState']/field[@name='connected']"
			[Register ("connected")]
			public static global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState Connected {
				// Static field read: the local reference is taken over by GetObject, which returns
				// the peer for the constant.
				get { return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (_members.StaticFields.GetObjectValue ("connected.Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionState']/field[@name='connecting']"
			[Register ("connecting")]
			public static global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState Connecting {
				get { return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (_members.StaticFields.GetObjectValue ("connecting.Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionState']/field[@name='disconnected']"
			[Register ("disconnected")]
			public static global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState Disconnected {
				get { return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (_members.StaticFields.GetObjectValue ("disconnected.Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal: only the runtime creates these wrappers, around constants that Java
			/// already holds.
			/// </summary>
			internal ConnectionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;", "")]
			public static unsafe global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState ValueOf (string p0)
			{
				// Java's valueOf matches the constant name exactly and throws
				// IllegalArgumentException for any other name. Given the field names above,
				// ValueOf("connected") returns Connected while ValueOf("Connected") throws; a null
				// name makes Java throw as well.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;", __args);
					// The returned local reference is taken over by GetObject and released.
					return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the name's local reference on both the success and the exception path.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionState']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;", "")]
			public static unsafe global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState[] Values ()
			{
				const string __id = "values.()[Lch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState;";
				// Java's values() returns a new array on each call, in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray converts the Java array into a managed ConnectionState[] and, with
				// TransferLocalRef, frees the array reference.
				return (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.ConnectionState));
			}
			/// <summary>
			/// Read by the static properties and methods above; static initialisation guarantees it
			/// is set before any of them runs.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager$ConnectionState", typeof (ConnectionState));
		}

		/// <summary>
		/// Wraps a Java ConnectionListener that has no managed peer, so C# can call OnConnected and
		/// OnDisconnected on it.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager$ConnectionListener", DoNotGenerateAcw=true)]
		internal class IConnectionListenerInvoker : global::Java.Lang.Object, IConnectionListener {

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			IntPtr class_ref;

			public static IConnectionListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IConnectionListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects handles whose object does not implement ConnectionListener, before the
				// base constructor takes the reference.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.connection.BaseConnectionManager.ConnectionListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Frees the class reference once; the zeroing below makes any later Dispose call
				// skip the delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Same setup as the other invokers: the object's class is held globally so the method
			/// IDs looked up against it stay valid.
			/// </summary>
			public IConnectionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
#pragma warning disable 0169
			static Delegate GetOnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler ()
			{
				if (cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == null)
					cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_);
				return cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
			}

			/// <summary>
			/// Java calls onConnected on a managed listener here. The manager argument is resolved
			/// to its managed peer before the call.
			/// </summary>
			static void n_OnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IConnectionListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IConnectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnConnected (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Looked up on the first OnConnected call and reused afterwards.
			/// </summary>
			IntPtr id_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
			public unsafe void OnConnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0)
			{
				if (id_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == IntPtr.Zero)
					id_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNIEnv.GetMethodID (class_ref, "onConnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V");
				JValue* __args = stackalloc JValue [1];
				// The manager passed is borrowed; a null manager reaches Java as null.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod  (Handle, id_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_, __args);
			}

			static Delegate cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
#pragma warning disable 0169
			static Delegate GetOnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler ()
			{
				if (cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == null)
					cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_);
				return cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
			}

			/// <summary>
			/// Same route as onConnected, for the disconnect notification.
			/// </summary>
			static void n_OnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IConnectionListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IConnectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnDisconnected (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached separately from the onConnected ID, because each Java method has its own ID.
			/// </summary>
			IntPtr id_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
			public unsafe void OnDisconnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0)
			{
				if (id_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == IntPtr.Zero)
					id_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNIEnv.GetMethodID (class_ref, "onDisconnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual JNI call, so the listener's own onDisconnected implementation runs.
				JNIEnv.CallVoidMethod  (Handle, id_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_, __args);
			}

			static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager$ConnectionListener", typeof (IConnectionListenerInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Wraps a Java ScanDevicesListener with no managed peer; the manager's ScanDevicesListener
		/// field may hold such an object.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager$ScanDevicesListener", DoNotGenerateAcw=true)]
		internal class IScanDevicesListenerInvoker : global::Java.Lang.Object, IScanDevicesListener {

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			IntPtr class_ref;

			public static IScanDevicesListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IScanDevicesListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Instance check against the ScanDevicesListener interface; a mismatch throws
				// before any wrapper is built.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.connection.BaseConnectionManager.ScanDevicesListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Holds the object's class as a global reference for the method ID lookups below.
			/// </summary>
			public IScanDevicesListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnApDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnApDeviceFound_Ljava_lang_String_Ljava_lang_String_);
				return cb_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Java calls onApDeviceFound on a managed listener here; both strings are copied into
			/// managed strings first.
			/// </summary>
			static void n_OnApDeviceFound_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnApDeviceFound (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnApDeviceFound (string p0, string p1)
			{
				if (id_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onApDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V");
				// Each string becomes a new local reference, or IntPtr.Zero for null, made in
				// parameter order.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod  (Handle, id_onApDeviceFound_Ljava_lang_String_Ljava_lang_String_, __args);
				// Both local references are released after the Java call returns.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static Delegate cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnBluetoothDeviceACLDisconnected_Ljava_lang_String_Handler ()
			{
				if (cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ == null)
					cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnBluetoothDeviceACLDisconnected_Ljava_lang_String_);
				return cb_onBluetoothDeviceACLDisconnected_Ljava_lang_String_;
			}

			/// <summary>
			/// Single-string callback: the string is copied, then the managed listener is called.
			/// </summary>
			static void n_OnBluetoothDeviceACLDisconnected_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnBluetoothDeviceACLDisconnected (p0);
			}
#pragma warning restore 0169

			IntPtr id_onBluetoothDeviceACLDisconnected_Ljava_lang_String_;
			public unsafe void OnBluetoothDeviceACLDisconnected (string p0)
			{
				if (id_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ == IntPtr.Zero)
					id_onBluetoothDeviceACLDisconnected_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBluetoothDeviceACLDisconnected", "(Ljava/lang/String;)V");
				// One local reference for the string, deleted right after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod  (Handle, id_onBluetoothDeviceACLDisconnected_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			static Delegate cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
#pragma warning disable 0169
			static Delegate GetOnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler ()
			{
				if (cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ == null)
					cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, bool>) n_OnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ);
				return cb_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
			}

			/// <summary>
			/// Four arguments from Java: a copied string, a resolved device peer, and two bools
			/// passed through unchanged.
			/// </summary>
			static void n_OnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, bool p3)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Android.Bluetooth.BluetoothDevice p1 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnBluetoothDeviceFound (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			IntPtr id_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ;
			public unsafe void OnBluetoothDeviceFound (string p0, global::Android.Bluetooth.BluetoothDevice p1, bool p2, bool p3)
			{
				if (id_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ == IntPtr.Zero)
					id_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ = JNIEnv.GetMethodID (class_ref, "onBluetoothDeviceFound", "(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// Only the string gets a new local reference. The device borrows its peer handle
				// and the two flags are jboolean values.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				JNIEnv.CallVoidMethod  (Handle, id_onBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZ, __args);
				// Only the string reference is freed; the device handle belongs to its peer.
				JNIEnv.DeleteLocalRef (native_p0);
			}

			static Delegate cb_onHotspotDeviceFound_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnHotspotDeviceFound_Ljava_lang_String_Handler ()
			{
				if (cb_onHotspotDeviceFound_Ljava_lang_String_ == null)
					cb_onHotspotDeviceFound_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnHotspotDeviceFound_Ljava_lang_String_);
				return cb_onHotspotDeviceFound_Ljava_lang_String_;
			}

			/// <summary>
			/// Routes Java's hotspot callback to a managed listener, copying the single string
			/// argument.
			/// </summary>
			static void n_OnHotspotDeviceFound_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnHotspotDeviceFound (p0);
			}
#pragma warning restore 0169

			IntPtr id_onHotspotDeviceFound_Ljava_lang_String_;
			public unsafe void OnHotspotDeviceFound (string p0)
			{
				if (id_onHotspotDeviceFound_Ljava_lang_String_ == IntPtr.Zero)
					id_onHotspotDeviceFound_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onHotspotDeviceFound", "(Ljava/lang/String;)V");
				// One local string reference for the call, freed right after it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod  (Handle, id_onHotspotDeviceFound_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			static Delegate cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_);
				return cb_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Two strings copied from Java in parameter order, then passed to the managed
			/// listener.
			/// </summary>
			static void n_OnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IScanDevicesListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnRndisDeviceFound (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnRndisDeviceFound (string p0, string p1)
			{
				if (id_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRndisDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V");
				// Two local references created in argument order and both deleted after the Java
				// call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod  (Handle, id_onRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager$ScanDevicesListener", typeof (IScanDevicesListenerInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Wraps a Java WifiReceivedDataListener with no managed peer, for the three Wi-Fi data
		/// callbacks.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/BaseConnectionManager$WifiReceivedDataListener", DoNotGenerateAcw=true)]
		internal class IWifiReceivedDataListenerInvoker : global::Java.Lang.Object, IWifiReceivedDataListener {

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			IntPtr class_ref;

			public static IWifiReceivedDataListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IWifiReceivedDataListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects objects that do not implement WifiReceivedDataListener with
				// InvalidCastException.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.connection.BaseConnectionManager.WifiReceivedDataListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Holds the object's class globally so the three cached method IDs stay valid for the
			/// invoker's lifetime.
			/// </summary>
			public IWifiReceivedDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
			static Delegate GetOnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
			{
				if (cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == null)
					cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_);
				return cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
			}

			/// <summary>
			/// Java calls onEventDataReceived on a managed listener here; the data object is
			/// resolved to its peer.
			/// </summary>
			static void n_OnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnEventDataReceived (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached on the first call, one field per Java method.
			/// </summary>
			IntPtr id_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
			public unsafe void OnEventDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0)
			{
				if (id_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == IntPtr.Zero)
					id_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNIEnv.GetMethodID (class_ref, "onEventDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The data object's handle is borrowed for the call; a null value reaches Java as
				// null.
				JNIEnv.CallVoidMethod  (Handle, id_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_, __args);
			}

			static Delegate cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
			static Delegate GetOnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
			{
				if (cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == null)
					cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_);
				return cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
			}

			/// <summary>
			/// Same route as event data, for the live-image callback.
			/// </summary>
			static void n_OnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnLiveImageDataReceived (p0);
			}
#pragma warning restore 0169

			IntPtr id_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
			public unsafe void OnLiveImageDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0)
			{
				if (id_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == IntPtr.Zero)
					id_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNIEnv.GetMethodID (class_ref, "onLiveImageDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual JNI call, so the wrapped object's own onLiveImageDataReceived runs.
				JNIEnv.CallVoidMethod  (Handle, id_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_, __args);
			}

			static Delegate cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
#pragma warning disable 0169
			static Delegate GetOnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler ()
			{
				if (cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == null)
					cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_);
				return cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
			}

			/// <summary>
			/// Two object arguments, both borrowed from Java and resolved to peers before the
			/// managed listener runs.
			/// </summary>
			static void n_OnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.ErrorHandling.ErrorObject p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnResponseReceived (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
			public unsafe void OnResponseReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1)
			{
				if (id_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == IntPtr.Zero)
					id_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNIEnv.GetMethodID (class_ref, "onResponseReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The error object is passed alongside the data; either may be null and reaches
				// Java as null.
				__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				JNIEnv.CallVoidMethod  (Handle, id_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_, __args);
			}

			static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/connection/BaseConnectionManager$WifiReceivedDataListener", typeof (IWifiReceivedDataListenerInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Concrete class of the wrapped listener, used by the runtime for dispatch decisions.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.BleReceivedDataListener']"
		[Register ("ch/alrinor/sdk/connection/BaseConnectionManager$BleReceivedDataListener", "", "CH.Alrinor.Sdk.Connection.BaseConnectionManager/IBleReceivedDataListenerInvoker")]
		public interface IBleReceivedDataListener : IJavaObject, IDisposable {

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.BleReceivedDataListener']/method[@name='onBleDataReceived' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData'] and parameter[2][@type='ch.alrinor.sdk.ErrorHandling.ErrorObject']]"
			[Register ("onBleDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetOnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IBleReceivedDataListenerInvoker, Alrinor.Disto")]
			void OnBleDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionListener']"
		[Register ("ch/alrinor/sdk/connection/BaseConnectionManager$ConnectionListener", "", "CH.Alrinor.Sdk.Connection.BaseConnectionManager/IConnectionListenerInvoker")]
		public interface IConnectionListener : IJavaObject, IDisposable {

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionListener']/method[@name='onConnected' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.connection.BaseConnectionManager']]"
			[Register ("onConnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V", "GetOnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IConnectionListenerInvoker, Alrinor.Disto")]
			void OnConnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ConnectionListener']/method[@name='onDisconnected' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.connection.BaseConnectionManager']]"
			[Register ("onDisconnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V", "GetOnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IConnectionListenerInvoker, Alrinor.Disto")]
			void OnDisconnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']"
		[Register ("ch/alrinor/sdk/connection/BaseConnectionManager$ScanDevicesListener", "", "CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker")]
		public interface IScanDevicesListener : IJavaObject, IDisposable {

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']/method[@name='onApDeviceFound' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("onApDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnApDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker, Alrinor.Disto")]
			void OnApDeviceFound (string p0, string p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']/method[@name='onBluetoothDeviceACLDisconnected' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("onBluetoothDeviceACLDisconnected", "(Ljava/lang/String;)V", "GetOnBluetoothDeviceACLDisconnected_Ljava_lang_String_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker, Alrinor.Disto")]
			void OnBluetoothDeviceACLDisconnected (string p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']/method[@name='onBluetoothDeviceFound' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.bluetooth.BluetoothDevice'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
			[Register ("onBluetoothDeviceFound", "(Ljava/lang/String;Landroid/bluetooth/BluetoothDevice;ZZ)V", "GetOnBluetoothDeviceFound_Ljava_lang_String_Landroid_bluetooth_BluetoothDevice_ZZHandler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker, Alrinor.Disto")]
			void OnBluetoothDeviceFound (string p0, global::Android.Bluetooth.BluetoothDevice p1, bool p2, bool p3);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']/method[@name='onHotspotDeviceFound' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("onHotspotDeviceFound", "(Ljava/lang/String;)V", "GetOnHotspotDeviceFound_Ljava_lang_String_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker, Alrinor.Disto")]
			void OnHotspotDeviceFound (string p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.ScanDevicesListener']/method[@name='onRndisDeviceFound' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("onRndisDeviceFound", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnRndisDeviceFound_Ljava_lang_String_Ljava_lang_String_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IScanDevicesListenerInvoker, Alrinor.Disto")]
			void OnRndisDeviceFound (string p0, string p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.WifiReceivedDataListener']"
		[Register ("ch/alrinor/sdk/connection/BaseConnectionManager$WifiReceivedDataListener", "", "CH.Alrinor.Sdk.Connection.BaseConnectionManager/IWifiReceivedDataListenerInvoker")]
		public interface IWifiReceivedDataListener : IJavaObject, IDisposable {

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.WifiReceivedDataListener']/method[@name='onEventDataReceived' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData']]"
			[Register ("onEventDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetOnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IWifiReceivedDataListenerInvoker, Alrinor.Disto")]
			void OnEventDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.WifiReceivedDataListener']/method[@name='onLiveImageDataReceived' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData']]"
			[Register ("onLiveImageDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetOnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IWifiReceivedDataListenerInvoker, Alrinor.Disto")]
			void OnLiveImageDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.connection']/class[@name='BaseConnectionManager.WifiReceivedDataListener']/method[@name='onResponseReceived' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData'] and parameter[2][@type='ch.alrinor.sdk.ErrorHandling.ErrorObject']]"
			[Register ("onResponseReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetOnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler:CH.Alrinor.Sdk.Connection.BaseConnectionManager/IWifiReceivedDataListenerInvoker, Alrinor.Disto")]
			void OnResponseReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1);

		}
	}
}
