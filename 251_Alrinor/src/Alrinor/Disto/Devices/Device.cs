/*
 * Exposes an abstract Java device class to C# as a peer type. Every field property and method
 * reaches the Java object through the shared _members table, which looks up members by name and
 * JNI signature. Calls flow two ways. Managed callers invoke the C# members, which call into Java.
 * Java calls to overridable members come back through the static n_ callbacks, which find the
 * managed peer and invoke its virtual or abstract member, so a C# subclass can supply or extend
 * behaviour. Nested types wrap the Java listener interfaces, their event adapters and the Java
 * enums that the device methods take and return.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Devices
{
	/// <summary>
	/// Binds this managed type to the existing Java class named in the attribute; DoNotGenerateAcw
	/// tells the build not to emit a Java wrapper for Device itself, because the Java class already
	/// exists and subclasses derive from it.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Devices/Device", DoNotGenerateAcw=true)]
	public abstract class Device : global::Java.Lang.Object, global::Alrinor.Disto.Listeners.IErrorListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IBleReceivedDataListener, global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IConnectionListener, global::CH.Alrinor.Sdk.Connection.BaseConnectionManager.IWifiReceivedDataListener, global::Java.IO.ISerializable
	{
		/// <summary>
		/// Shared lookup table for every field, constructor and method of the Java class; it
		/// resolves and caches JNI IDs on first use, so each accessor below only passes a
		/// "name.signature" key and the target object.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/Device", typeof (Device));

		/// <summary>
		/// Global reference to the Java class, taken from the peer table; ThresholdClass returns it
		/// so the runtime can compare the Java class with the object's real class when choosing how
		/// to dispatch.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the shared member table, so base-class helpers resolve fields and
		/// methods against this Java class rather than against java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used with ThresholdType by the runtime: when the managed type of an instance is exactly
		/// Device, virtual Java calls stay virtual; for subclasses, calls made through this class's
		/// members go non-virtually to the Java implementation, so a C# override that calls base
		/// does not loop back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Paired with ThresholdClass; a subclass reports a different runtime type than this value,
		/// which is how the dispatch decision above tells Device instances from derived ones.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Device); }
		}

		/// <summary>
		/// Mirrors a protected Java field with a property; like every object-typed field property
		/// here, each get reads the field again over JNI and each set writes through at once, so no
		/// managed copy of the value is kept.
		/// </summary>
		[Register ("bleResponseHandler")]
		protected global::Android.OS.Handler BleResponseHandler {
			get {
				const string __id = "bleResponseHandler.Landroid/os/Handler;";
				// The key string joins the Java field name and its JNI type descriptor, and it
				// must match the Java declaration exactly, or the lookup fails at run time instead
				// of at build time.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef hands the local reference returned by the field read to the
				// wrapper, which frees it, so the getter needs no explicit DeleteLocalRef; a null
				// field comes back as a null managed value.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "bleResponseHandler.Landroid/os/Handler;";
				// Makes a fresh local reference for the value being stored; the Java field then
				// holds its own reference, so the local one is only needed for the duration of the
				// SetValue call.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Frees the temporary local reference even if SetValue throws; without this,
					// repeated sets on a thread that stays in managed code would pile up local
					// references until the JNI local table overflows.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same read-through, write-through pattern as the Handler field above, for the
		/// HandlerThread stored in the Java field named in the key.
		/// </summary>
		[Register ("bleResponseThread")]
		protected global::Android.OS.HandlerThread BleResponseThread {
			get {
				const string __id = "bleResponseThread.Landroid/os/HandlerThread;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.HandlerThread> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "bleResponseThread.Landroid/os/HandlerThread;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Exposes the Java field that holds the Bluetooth device object; the getter wraps whatever
		/// the Java side currently stores, and the setter replaces it in the Java object.
		/// </summary>
		[Register ("bluetoothDevice")]
		protected global::Android.Bluetooth.BluetoothDevice BluetoothDevice {
			get {
				const string __id = "bluetoothDevice.Landroid/bluetooth/BluetoothDevice;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "bluetoothDevice.Landroid/bluetooth/BluetoothDevice;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for a Java Handler field; subclasses read and replace it through JNI
		/// like the other handler fields.
		/// </summary>
		[Register ("commandHandler")]
		protected global::Android.OS.Handler CommandHandler {
			get {
				const string __id = "commandHandler.Landroid/os/Handler;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "commandHandler.Landroid/os/Handler;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the HandlerThread field paired in name with CommandHandler; the
		/// binding does not tie the two together, so setting one leaves the other unchanged.
		/// </summary>
		[Register ("commandThread")]
		protected global::Android.OS.HandlerThread CommandThread {
			get {
				const string __id = "commandThread.Landroid/os/HandlerThread;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.HandlerThread> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "commandThread.Landroid/os/HandlerThread;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the Java Handler field keyed as connectionHandler, read and
		/// written through JNI on each access.
		/// </summary>
		[Register ("connectionHandler")]
		protected global::Android.OS.Handler ConnectionHandler {
			get {
				const string __id = "connectionHandler.Landroid/os/Handler;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "connectionHandler.Landroid/os/Handler;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Public, unlike its neighbours, and typed as the nested IConnectionListener interface; a
		/// Java object that has no managed peer is returned wrapped in IConnectionListenerInvoker,
		/// which the interface's Register attribute names.
		/// </summary>
		[Register ("connectionListener")]
		public global::Alrinor.Disto.Devices.Device.IConnectionListener ConnectionListener {
			get {
				// The descriptor uses the Java nested-class form with a dollar sign, so a rename
				// of the Java inner interface breaks this lookup at run time.
				const string __id = "connectionListener.Lch/alrinor/sdk/Devices/Device$ConnectionListener;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IConnectionListener> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "connectionListener.Lch/alrinor/sdk/Devices/Device$ConnectionListener;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the field holding the connection manager, whose nested listener
		/// interfaces this class itself implements; the value stored here is whatever the Java side
		/// or a subclass last assigned.
		/// </summary>
		[Register ("connectionManager")]
		protected global::CH.Alrinor.Sdk.Connection.BaseConnectionManager ConnectionManager {
			get {
				const string __id = "connectionManager.Lch/alrinor/sdk/connection/BaseConnectionManager;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "connectionManager.Lch/alrinor/sdk/connection/BaseConnectionManager;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the connectionThread HandlerThread field, following the same JNI
		/// read and write pattern.
		/// </summary>
		[Register ("connectionThread")]
		protected global::Android.OS.HandlerThread ConnectionThread {
			get {
				const string __id = "connectionThread.Landroid/os/HandlerThread;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.HandlerThread> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "connectionThread.Landroid/os/HandlerThread;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the Android Context field; the constructor also receives a
		/// Context, but this property only reflects what the Java field holds at the moment it is
		/// read.
		/// </summary>
		[Register ("context")]
		protected global::Android.Content.Context Context {
			get {
				const string __id = "context.Landroid/content/Context;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "context.Landroid/content/Context;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// String fields differ from object fields: the getter converts the Java string into a new
		/// managed string, and the setter creates a new Java string, so edits on either side are
		/// not shared.
		/// </summary>
		[Register ("deviceIP")]
		protected string DeviceIP {
			get {
				const string __id = "deviceIP.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// GetString with TransferLocalRef frees the Java string's local reference after
				// copying its characters into a managed string.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "deviceIP.Ljava/lang/String;";
				// NewString builds a Java string for the value being stored; the finally block
				// below frees that local reference once the field holds it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the eventHandler Handler field, read and written through JNI on
		/// each access.
		/// </summary>
		[Register ("eventHandler")]
		protected global::Android.OS.Handler EventHandler {
			get {
				const string __id = "eventHandler.Landroid/os/Handler;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "eventHandler.Landroid/os/Handler;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the eventThread HandlerThread field, using the same pattern as
		/// the other thread fields.
		/// </summary>
		[Register ("eventThread")]
		protected global::Android.OS.HandlerThread EventThread {
			get {
				const string __id = "eventThread.Landroid/os/HandlerThread;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.HandlerThread> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "eventThread.Landroid/os/HandlerThread;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A primitive boolean field: the value is copied by JNI directly, so no reference is
		/// created and the setter needs no try/finally cleanup.
		/// </summary>
		[Register ("hasDistoServiceBeforeConnection")]
		protected bool HasDistoServiceBeforeConnection {
			get {
				const string __id = "hasDistoServiceBeforeConnection.Z";
				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "hasDistoServiceBeforeConnection.Z";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		/// <summary>
		/// Public string field; reads and writes convert between managed and Java strings on every
		/// access, in the same way as DeviceIP.
		/// </summary>
		[Register ("modelName")]
		public string ModelName {
			get {
				const string __id = "modelName.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "modelName.Ljava/lang/String;";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the responseHandler Handler field.
		/// </summary>
		[Register ("responseHandler")]
		protected global::Android.OS.Handler ResponseHandler {
			get {
				const string __id = "responseHandler.Landroid/os/Handler;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "responseHandler.Landroid/os/Handler;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the field holding the response helper object, wrapped as its
		/// managed peer type on every read.
		/// </summary>
		[Register ("responseHelper")]
		protected global::Alrinor.Disto.Devices.ResponseHelper ResponseHelper {
			get {
				const string __id = "responseHelper.Lch/alrinor/sdk/Devices/ResponseHelper;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.ResponseHelper> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "responseHelper.Lch/alrinor/sdk/Devices/ResponseHelper;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Protected accessor for the responseThread HandlerThread field.
		/// </summary>
		[Register ("responseThread")]
		protected global::Android.OS.HandlerThread ResponseThread {
			get {
				const string __id = "responseThread.Landroid/os/HandlerThread;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.OS.HandlerThread> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "responseThread.Landroid/os/HandlerThread;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Primitive int field, copied by value through JNI; the ".I" suffix in the key is the JNI
		/// descriptor for int and must match the Java field's declared type.
		/// </summary>
		[Register ("waitingForBleResponsesTime")]
		protected int WaitingForBleResponsesTime {
			get {
				const string __id = "waitingForBleResponsesTime.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "waitingForBleResponsesTime.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		/// <summary>
		/// Used by the runtime when a Java object that already exists has to be surfaced as a
		/// managed Device subclass; the transfer value decides whether this wrapper takes over the
		/// given reference.
		/// </summary>
		protected Device (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java object through the Java constructor that takes a Context and a
		/// connection type; subclasses chain to it so the Java and managed halves are created
		/// together.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Lch/alrinor/sdk/Types$ConnectionType;)V", "")]
		public unsafe Device (global::Android.Content.Context p0, global::Alrinor.Disto.Types.ConnectionType p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Lch/alrinor/sdk/Types$ConnectionType;)V";

			// When the object is being built because Java created it first, the handle is already
			// set and creating a second Java instance would be wrong, so the constructor returns
			// early.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The two arguments are packed into a stack-allocated JNI argument array; a null
				// managed argument becomes a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Passing the runtime type lets a C# subclass get its own matching Java class
				// instead of a plain Device, so Java calls to overridden methods reach the
				// subclass.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The new Java object's handle is attached to this managed instance before the
				// constructor body runs on the Java side, so that n_ callbacks made during Java
				// construction can find the managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction by running the Java constructor body with the same
				// argument array; the split into start and finish is what allows the handle to be
				// registered in between.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getAllCharacteristics callback; it stays null until Java first
		/// registers this native method, and then it is reused for the life of the process.
		/// </summary>
		static Delegate cb_getAllCharacteristics;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name through the connector string in the Register attribute on the property
		/// getter; it wraps n_GetAllCharacteristics once so that the runtime can pass a stable
		/// function pointer to Java.
		/// </summary>
		static Delegate GetGetAllCharacteristicsHandler ()
		{
			if (cb_getAllCharacteristics == null)
				cb_getAllCharacteristics = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllCharacteristics);
			return cb_getAllCharacteristics;
		}

		/// <summary>
		/// Entry point when Java calls getAllCharacteristics on an object whose managed type
		/// overrides AllCharacteristics; it finds the managed peer without taking over the caller's
		/// reference and returns the managed result as a Java list.
		/// </summary>
		static IntPtr n_GetAllCharacteristics (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a new Java List local reference that Java receives as
			// the return value; a null result becomes a null Java reference.
			return global::Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Connection.Ble.BleCharacteristic>.ToLocalJniHandle (__this.AllCharacteristics);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getter and wraps the returned Java List in a managed IList view; a
		/// subclass may override it, and Java callers then reach the override through
		/// n_GetAllCharacteristics.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Connection.Ble.BleCharacteristic> AllCharacteristics {
			[Register ("getAllCharacteristics", "()Ljava/util/List;", "GetGetAllCharacteristicsHandler")]
			get {
				const string __id = "getAllCharacteristics.()Ljava/util/List;";
			try {
				// A null argument array is passed because the Java method takes no parameters; the
				// call is virtual or non-virtual depending on ThresholdType, as described above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Java list and takes over its local reference,
				// so no DeleteLocalRef is needed here.
				return global::Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Connection.Ble.BleCharacteristic>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getAvailableFirmwareUpdate callback, filled lazily on first
		/// registration.
		/// </summary>
		static Delegate cb_getAvailableFirmwareUpdate;
#pragma warning disable 0169
		static Delegate GetGetAvailableFirmwareUpdateHandler ()
		{
			if (cb_getAvailableFirmwareUpdate == null)
				cb_getAvailableFirmwareUpdate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAvailableFirmwareUpdate);
			return cb_getAvailableFirmwareUpdate;
		}

		/// <summary>
		/// Java-to-managed bridge for the available firmware update getter; the managed result is
		/// turned back into a Java local reference for the caller.
		/// </summary>
		static IntPtr n_GetAvailableFirmwareUpdate (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AvailableFirmwareUpdate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java FirmwareUpdate object, wrapped as its managed peer, or null when Java
		/// returns null; overridable in C#.
		/// </summary>
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate AvailableFirmwareUpdate {
			[Register ("getAvailableFirmwareUpdate", "()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;", "GetGetAvailableFirmwareUpdateHandler")]
			get {
				const string __id = "getAvailableFirmwareUpdate.()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getConnectionType callback.
		/// </summary>
		static Delegate cb_getConnectionType;
#pragma warning disable 0169
		static Delegate GetGetConnectionTypeHandler ()
		{
			if (cb_getConnectionType == null)
				cb_getConnectionType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionType);
			return cb_getConnectionType;
		}

		/// <summary>
		/// Java-to-managed bridge for ConnectionType; it returns the handle of the enum object that
		/// the managed override picks.
		/// </summary>
		static IntPtr n_GetConnectionType (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ConnectionType);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the connection type from Java; the value is a Java enum object wrapped as a
		/// managed peer, not a C# enum, so comparisons should use Equals or the static values
		/// rather than numbers.
		/// </summary>
		public virtual unsafe global::Alrinor.Disto.Types.ConnectionType ConnectionType {
			[Register ("getConnectionType", "()Lch/alrinor/sdk/Types$ConnectionType;", "GetGetConnectionTypeHandler")]
			get {
				const string __id = "getConnectionType.()Lch/alrinor/sdk/Types$ConnectionType;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.ConnectionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getDeviceID callback.
		/// </summary>
		static Delegate cb_getDeviceID;
#pragma warning disable 0169
		static Delegate GetGetDeviceIDHandler ()
		{
			if (cb_getDeviceID == null)
				cb_getDeviceID = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceID);
			return cb_getDeviceID;
		}

		static IntPtr n_GetDeviceID (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A string result has to be rebuilt as a new Java string for the Java caller; a
			// managed null becomes a null Java reference.
			return JNIEnv.NewString (__this.DeviceID);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read calls into Java and copies the returned string into a fresh managed string, so
		/// repeated reads give equal but distinct string objects.
		/// </summary>
		public virtual unsafe string DeviceID {
			[Register ("getDeviceID", "()Ljava/lang/String;", "GetGetDeviceIDHandler")]
			get {
				const string __id = "getDeviceID.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getDeviceName callback.
		/// </summary>
		static Delegate cb_getDeviceName;
#pragma warning disable 0169
		static Delegate GetGetDeviceNameHandler ()
		{
			if (cb_getDeviceName == null)
				cb_getDeviceName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceName);
			return cb_getDeviceName;
		}

		static IntPtr n_GetDeviceName (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed override's string result into a new Java string returned to
			// Java.
			return JNIEnv.NewString (__this.DeviceName);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getDeviceName method and copies its result into a managed string.
		/// </summary>
		public virtual unsafe string DeviceName {
			[Register ("getDeviceName", "()Ljava/lang/String;", "GetGetDeviceNameHandler")]
			get {
				const string __id = "getDeviceName.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getDeviceType callback.
		/// </summary>
		static Delegate cb_getDeviceType;
#pragma warning disable 0169
		static Delegate GetGetDeviceTypeHandler ()
		{
			if (cb_getDeviceType == null)
				cb_getDeviceType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceType);
			return cb_getDeviceType;
		}

		static IntPtr n_GetDeviceType (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the handle for the enum object chosen by the managed override.
			return JNIEnv.ToLocalJniHandle (__this.DeviceType);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the device type from Java; as with ConnectionType the result is a wrapped Java
		/// enum object.
		/// </summary>
		public virtual unsafe global::Alrinor.Disto.Types.DeviceType DeviceType {
			[Register ("getDeviceType", "()Lch/alrinor/sdk/Types$DeviceType;", "GetGetDeviceTypeHandler")]
			get {
				const string __id = "getDeviceType.()Lch/alrinor/sdk/Types$DeviceType;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.DeviceType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getIP callback.
		/// </summary>
		static Delegate cb_getIP;
#pragma warning disable 0169
		static Delegate GetGetIPHandler ()
		{
			if (cb_getIP == null)
				cb_getIP = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIP);
			return cb_getIP;
		}

		static IntPtr n_GetIP (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed IP string into a new Java string for the Java caller.
			return JNIEnv.NewString (__this.IP);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getIP method on each read; it is separate from the protected DeviceIP
		/// field property, and this binding does not show how the two relate.
		/// </summary>
		public virtual unsafe string IP {
			[Register ("getIP", "()Ljava/lang/String;", "GetGetIPHandler")]
			get {
				const string __id = "getIP.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the isBleOperationInProgress callback.
		/// </summary>
		static Delegate cb_isBleOperationInProgress;
#pragma warning disable 0169
		static Delegate GetIsBleOperationInProgressHandler ()
		{
			if (cb_isBleOperationInProgress == null)
				cb_isBleOperationInProgress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBleOperationInProgress);
			return cb_isBleOperationInProgress;
		}

		/// <summary>
		/// Primitive results need no reference handling, so the managed override's bool is returned
		/// to Java as it is.
		/// </summary>
		static bool n_IsBleOperationInProgress (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsBleOperationInProgress;
		}
#pragma warning restore 0169

		/// <summary>
		/// Queries Java each time through a boolean method call; no value is cached on the managed
		/// side, so consecutive reads can differ.
		/// </summary>
		public virtual unsafe bool IsBleOperationInProgress {
			[Register ("isBleOperationInProgress", "()Z", "GetIsBleOperationInProgressHandler")]
			get {
				const string __id = "isBleOperationInProgress.()Z";
			try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the isInUpdateMode callback.
		/// </summary>
		static Delegate cb_isInUpdateMode;
#pragma warning disable 0169
		static Delegate GetIsInUpdateModeHandler ()
		{
			if (cb_isInUpdateMode == null)
				cb_isInUpdateMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsInUpdateMode);
			return cb_isInUpdateMode;
		}

		static bool n_IsInUpdateMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsInUpdateMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean query forwarded to Java's isInUpdateMode on every read.
		/// </summary>
		public virtual unsafe bool IsInUpdateMode {
			[Register ("isInUpdateMode", "()Z", "GetIsInUpdateModeHandler")]
			get {
				const string __id = "isInUpdateMode.()Z";
			try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getModel callback.
		/// </summary>
		static Delegate cb_getModel;
#pragma warning disable 0169
		static Delegate GetGetModelHandler ()
		{
			if (cb_getModel == null)
				cb_getModel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetModel);
			return cb_getModel;
		}

		static IntPtr n_GetModel (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Model);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getModel method; it is a different member from the public ModelName field
		/// property, and both are string copies.
		/// </summary>
		public virtual unsafe string Model {
			[Register ("getModel", "()Ljava/lang/String;", "GetGetModelHandler")]
			get {
				const string __id = "getModel.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getModelValue callback; because the property is abstract, this
		/// callback is the only way Java reaches a value for it.
		/// </summary>
		static Delegate cb_getModelValue;
#pragma warning disable 0169
		static Delegate GetGetModelValueHandler ()
		{
			if (cb_getModelValue == null)
				cb_getModelValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetModelValue);
			return cb_getModelValue;
		}

		static bool n_GetModelValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ModelValue;
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract: every concrete C# subclass must supply it, and Java calls to getModelValue on
		/// such an object land in that override through n_GetModelValue.
		/// </summary>
		public abstract bool ModelValue {
			[Register ("getModelValue", "()Z", "GetGetModelValueHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for the getReinstallFirmware callback.
		/// </summary>
		static Delegate cb_getReinstallFirmware;
#pragma warning disable 0169
		static Delegate GetGetReinstallFirmwareHandler ()
		{
			if (cb_getReinstallFirmware == null)
				cb_getReinstallFirmware = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReinstallFirmware);
			return cb_getReinstallFirmware;
		}

		static IntPtr n_GetReinstallFirmware (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ReinstallFirmware);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the FirmwareUpdate object that Java provides for reinstalling, wrapped as a
		/// managed peer, or null.
		/// </summary>
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate ReinstallFirmware {
			[Register ("getReinstallFirmware", "()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;", "GetGetReinstallFirmwareHandler")]
			get {
				const string __id = "getReinstallFirmware.()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getTIMEOUT_LONG callback, which returns a primitive long.
		/// </summary>
		static Delegate cb_getTIMEOUT_LONG;
#pragma warning disable 0169
		static Delegate GetGetTIMEOUT_LONGHandler ()
		{
			if (cb_getTIMEOUT_LONG == null)
				cb_getTIMEOUT_LONG = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTIMEOUT_LONG);
			return cb_getTIMEOUT_LONG;
		}

		static long n_GetTIMEOUT_LONG (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TIMEOUT_LONG;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads a long from the Java getter with an Int64 call; the value is not cached, so
		/// subclasses or the Java side can change it between reads.
		/// </summary>
		public virtual unsafe long TIMEOUT_LONG {
			[Register ("getTIMEOUT_LONG", "()J", "GetGetTIMEOUT_LONGHandler")]
			get {
				const string __id = "getTIMEOUT_LONG.()J";
			try {
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			} finally {
			}
			}
		}

		/// <summary>
		/// Delegate cache for the getTIMEOUT_NORMAL callback.
		/// </summary>
		static Delegate cb_getTIMEOUT_NORMAL;
#pragma warning disable 0169
		static Delegate GetGetTIMEOUT_NORMALHandler ()
		{
			if (cb_getTIMEOUT_NORMAL == null)
				cb_getTIMEOUT_NORMAL = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTIMEOUT_NORMAL);
			return cb_getTIMEOUT_NORMAL;
		}

		static long n_GetTIMEOUT_NORMAL (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TIMEOUT_NORMAL;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same long-returning pattern as TIMEOUT_LONG, calling the Java getTIMEOUT_NORMAL method.
		/// </summary>
		public virtual unsafe long TIMEOUT_NORMAL {
			[Register ("getTIMEOUT_NORMAL", "()J", "GetGetTIMEOUT_NORMALHandler")]
			get {
				const string __id = "getTIMEOUT_NORMAL.()J";
			try {
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			} finally {
			}
			}
		}

		/// <summary>
		/// C# event view of the single Java connection listener. The first handler added creates an
		/// implementor and installs it with SetConnectionListener, and later handlers join that
		/// implementor's delegate.
		/// </summary>
		public event global::System.EventHandler<global::Alrinor.Disto.Devices.Device.ConnectionEventArgs> Connection {
			add {
				// If the weakly held implementor is still alive, the new handler is added to it;
				// otherwise a fresh implementor is created, registered with Java through the
				// setter and remembered in the weak reference.
				global::Java.Interop.EventHelper.AddEventHandler<global::Alrinor.Disto.Devices.Device.IConnectionListener, global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						__CreateIConnectionListenerImplementor,
						SetConnectionListener,
						__h => __h.Handler += value);
			}
			remove {
				// Removes the handler; when __IsEmpty reports that no handlers remain, the
				// listener is cleared on the Java side with a null argument, so Java stops calling
				// into an empty adapter.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Alrinor.Disto.Devices.Device.IConnectionListener, global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor.__IsEmpty,
						__v => SetConnectionListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Weak so that this managed object does not keep the implementor alive by itself; the Java
		/// side holds the listener that keeps it reachable while it is registered.
		/// </summary>
		private global::System.WeakReference weak_implementor_SetConnectionListener;

		/// <summary>
		/// Factory handed to the event helper; the implementor takes this Device as the sender, so
		/// event handlers receive the device as their sender argument.
		/// </summary>
		global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor __CreateIConnectionListenerImplementor ()
		{
			return new global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor (this);
		}

		/// <summary>
		/// Error event backed by a single Java error listener, managed with the same add and remove
		/// protocol as Connection.
		/// </summary>
		public event global::System.EventHandler<global::Alrinor.Disto.Listeners.ErrorEventArgs> Error {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Alrinor.Disto.Listeners.IErrorListener, global::Alrinor.Disto.Listeners.IErrorListenerImplementor>(
						ref weak_implementor_SetErrorListener,
						__CreateIErrorListenerImplementor,
						SetErrorListener,
						__h => __h.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Alrinor.Disto.Listeners.IErrorListener, global::Alrinor.Disto.Listeners.IErrorListenerImplementor>(
						ref weak_implementor_SetErrorListener,
						global::Alrinor.Disto.Listeners.IErrorListenerImplementor.__IsEmpty,
						__v => SetErrorListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Weak reference to the current error-listener implementor, kept between add and remove
		/// calls.
		/// </summary>
		private global::System.WeakReference weak_implementor_SetErrorListener;

		/// <summary>
		/// Creates the error-listener adapter, passing this device as the sender for raised events.
		/// </summary>
		global::Alrinor.Disto.Listeners.IErrorListenerImplementor __CreateIErrorListenerImplementor ()
		{
			return new global::Alrinor.Disto.Listeners.IErrorListenerImplementor (this);
		}

		/// <summary>
		/// ReceiveData event mapped onto the Java received-data listener through
		/// SetReceiveDataListener.
		/// </summary>
		public event global::System.EventHandler<global::Alrinor.Disto.Listeners.ReceivedDataEventArgs> ReceiveData {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Alrinor.Disto.Listeners.IReceivedDataListener, global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor>(
						ref weak_implementor_SetReceiveDataListener,
						__CreateIReceivedDataListenerImplementor,
						SetReceiveDataListener,
						__h => __h.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Alrinor.Disto.Listeners.IReceivedDataListener, global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor>(
						ref weak_implementor_SetReceiveDataListener,
						global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor.__IsEmpty,
						__v => SetReceiveDataListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Weak reference to the current received-data implementor.
		/// </summary>
		private global::System.WeakReference weak_implementor_SetReceiveDataListener;

		/// <summary>
		/// Creates the received-data adapter with this device as sender.
		/// </summary>
		global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor __CreateIReceivedDataListenerImplementor ()
		{
			return new global::Alrinor.Disto.Listeners.IReceivedDataListenerImplementor (this);
		}

		/// <summary>
		/// Delegate cache for the assignConnectionManager callback; it is reached only from Java
		/// because the managed method is protected and abstract.
		/// </summary>
		static Delegate cb_assignConnectionManager;
#pragma warning disable 0169
		static Delegate GetAssignConnectionManagerHandler ()
		{
			if (cb_assignConnectionManager == null)
				cb_assignConnectionManager = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AssignConnectionManager);
			return cb_assignConnectionManager;
		}

		static void n_AssignConnectionManager (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AssignConnectionManager ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract hook that subclasses must implement; the base Java class calls it, and the call
		/// is routed through n_AssignConnectionManager to the subclass.
		/// </summary>
		[Register ("assignConnectionManager", "()V", "GetAssignConnectionManagerHandler")]
		protected abstract void AssignConnectionManager ();

		/// <summary>
		/// Delegate cache for the connect callback.
		/// </summary>
		static Delegate cb_connect;
#pragma warning disable 0169
		static Delegate GetConnectHandler ()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Connect);
			return cb_connect;
		}

		static void n_Connect (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Connect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract: a subclass supplies the connect logic, and both managed callers and Java
		/// callers end up in that override.
		/// </summary>
		[Register ("connect", "()V", "GetConnectHandler")]
		public abstract void Connect ();

		/// <summary>
		/// Delegate cache for the connectLiveChannel callback that takes a LiveImageSpeed argument.
		/// </summary>
		static Delegate cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_;
#pragma warning disable 0169
		static Delegate GetConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_Handler ()
		{
			if (cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ == null)
				cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_);
			return cb_connectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_;
		}

		/// <summary>
		/// Wraps the incoming Java enum without taking over the caller's reference, then passes it
		/// to the managed method, which may be overridden.
		/// </summary>
		static void n_ConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.LiveImageSpeed p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConnectLiveChannel (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the chosen speed to Java; the argument is one of the LiveImageSpeed static
		/// values.
		/// </summary>
		[Register ("connectLiveChannel", "(Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;)V", "GetConnectLiveChannel_Lch_alrinor_sdk_Devices_Device_LiveImageSpeed_Handler")]
		public virtual unsafe void ConnectLiveChannel (global::Alrinor.Disto.Devices.Device.LiveImageSpeed p0)
		{
			const string __id = "connectLiveChannel.(Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;)V";
			// Creates a local reference for the enum argument; it is released in the finally block
			// after the call.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the disconnect callback.
		/// </summary>
		static Delegate cb_disconnect;
#pragma warning disable 0169
		static Delegate GetDisconnectHandler ()
		{
			if (cb_disconnect == null)
				cb_disconnect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Disconnect);
			return cb_disconnect;
		}

		static void n_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Disconnect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java disconnect method with no arguments; overrides that call base reach the
		/// Java implementation.
		/// </summary>
		[Register ("disconnect", "()V", "GetDisconnectHandler")]
		public virtual unsafe void Disconnect ()
		{
			const string __id = "disconnect.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the disconnectLiveChannel callback.
		/// </summary>
		static Delegate cb_disconnectLiveChannel;
#pragma warning disable 0169
		static Delegate GetDisconnectLiveChannelHandler ()
		{
			if (cb_disconnectLiveChannel == null)
				cb_disconnectLiveChannel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisconnectLiveChannel);
			return cb_disconnectLiveChannel;
		}

		static void n_DisconnectLiveChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisconnectLiveChannel ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's disconnectLiveChannel with no arguments.
		/// </summary>
		[Register ("disconnectLiveChannel", "()V", "GetDisconnectLiveChannelHandler")]
		public virtual unsafe void DisconnectLiveChannel ()
		{
			const string __id = "disconnectLiveChannel.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getAvailableCommands callback.
		/// </summary>
		static Delegate cb_getAvailableCommands;
#pragma warning disable 0169
		static Delegate GetGetAvailableCommandsHandler ()
		{
			if (cb_getAvailableCommands == null)
				cb_getAvailableCommands = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAvailableCommands);
			return cb_getAvailableCommands;
		}

		static IntPtr n_GetAvailableCommands (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed override's string array is converted into a new Java String array for
			// the Java caller.
			return JNIEnv.NewArray (__this.GetAvailableCommands ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract: each subclass supplies its own command list; Java calls reach it through
		/// n_GetAvailableCommands.
		/// </summary>
		[Register ("getAvailableCommands", "()[Ljava/lang/String;", "GetGetAvailableCommandsHandler")]
		public abstract string[] GetAvailableCommands ();

		/// <summary>
		/// Delegate cache for the getConnectionState callback.
		/// </summary>
		static Delegate cb_getConnectionState;
#pragma warning disable 0169
		static Delegate GetGetConnectionStateHandler ()
		{
			if (cb_getConnectionState == null)
				cb_getConnectionState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionState);
			return cb_getConnectionState;
		}

		static IntPtr n_GetConnectionState (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetConnectionState ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java ConnectionState enum object, wrapped; compare it with
		/// ConnectionState.Connected or Disconnected via Equals, because each call may return a new
		/// wrapper object.
		/// </summary>
		[Register ("getConnectionState", "()Lch/alrinor/sdk/Devices/Device$ConnectionState;", "GetGetConnectionStateHandler")]
		public virtual unsafe global::Alrinor.Disto.Devices.Device.ConnectionState GetConnectionState ()
		{
			const string __id = "getConnectionState.()Lch/alrinor/sdk/Devices/Device$ConnectionState;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getErrorListener callback.
		/// </summary>
		static Delegate cb_getErrorListener;
#pragma warning disable 0169
		static Delegate GetGetErrorListenerHandler ()
		{
			if (cb_getErrorListener == null)
				cb_getErrorListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorListener);
			return cb_getErrorListener;
		}

		static IntPtr n_GetErrorListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetErrorListener ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns whatever error listener Java holds; a Java object without a managed peer comes
		/// back through the listener interface's invoker.
		/// </summary>
		[Register ("getErrorListener", "()Lch/alrinor/sdk/Listeners/ErrorListener;", "GetGetErrorListenerHandler")]
		public virtual unsafe global::Alrinor.Disto.Listeners.IErrorListener GetErrorListener ()
		{
			const string __id = "getErrorListener.()Lch/alrinor/sdk/Listeners/ErrorListener;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the onBleDataReceived callback, which takes two object arguments.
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
		/// Wraps both Java arguments without owning them, since JNI frees a native method's
		/// argument references when it returns, and passes them to the managed handler.
		/// </summary>
		static void n_OnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnBleDataReceived (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Implements the BLE received-data listener of the connection manager; overriding it in C#
		/// intercepts the data, and calling base passes it on to the Java implementation.
		/// </summary>
		[Register ("onBleDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetOnBleDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler")]
		public virtual unsafe void OnBleDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1)
		{
			const string __id = "onBleDataReceived.(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V";
			// Each argument gets its own local reference and its own nested try/finally, so the
			// first is still freed if creating the second, or the call itself, throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the onConnected callback.
		/// </summary>
		static Delegate cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
#pragma warning disable 0169
		static Delegate GetOnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler ()
		{
			if (cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == null)
				cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_);
			return cb_onConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
		}

		static void n_OnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnConnected (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract connection-listener hook: the connection manager reports connection through it,
		/// and a subclass decides what to do.
		/// </summary>
		[Register ("onConnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V", "GetOnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler")]
		public abstract void OnConnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0);

		/// <summary>
		/// Delegate cache for the onDisconnected callback.
		/// </summary>
		static Delegate cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
#pragma warning disable 0169
		static Delegate GetOnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler ()
		{
			if (cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ == null)
				cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_);
			return cb_onDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_;
		}

		static void n_OnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Connection.BaseConnectionManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDisconnected (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Part of the connection listener contract; the base form forwards the manager argument to
		/// the Java onDisconnected implementation.
		/// </summary>
		[Register ("onDisconnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V", "GetOnDisconnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler")]
		public virtual unsafe void OnDisconnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0)
		{
			const string __id = "onDisconnected.(Lch/alrinor/sdk/connection/BaseConnectionManager;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the onError callback, whose second argument is a Device.
		/// </summary>
		static Delegate cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
#pragma warning disable 0169
		static Delegate GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler ()
		{
			if (cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ == null)
				cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_);
			return cb_onError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_;
		}

		/// <summary>
		/// The device argument is itself wrapped as a managed Device peer, so the handler may
		/// receive this instance or another one.
		/// </summary>
		static void n_OnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Error listener method; the base form passes the error and the device to the Java
		/// implementation, freeing both local references afterwards.
		/// </summary>
		[Register ("onError", "(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V", "GetOnError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Lch_alrinor_sdk_Devices_Device_Handler")]
		public virtual unsafe void OnError (global::Alrinor.Disto.ErrorHandling.ErrorObject p0, global::Alrinor.Disto.Devices.Device p1)
		{
			const string __id = "onError.(Lch/alrinor/sdk/ErrorHandling/ErrorObject;Lch/alrinor/sdk/Devices/Device;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the onEventDataReceived callback.
		/// </summary>
		static Delegate cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
		static Delegate GetOnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
		{
			if (cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == null)
				cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_);
			return cb_onEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
		}

		static void n_OnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEventDataReceived (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards received event data to the Java implementation; overrides that call base keep
		/// the Java processing.
		/// </summary>
		[Register ("onEventDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetOnEventDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler")]
		public virtual unsafe void OnEventDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0)
		{
			const string __id = "onEventDataReceived.(Lch/alrinor/sdk/commands/ReceivedData;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the onLiveImageDataReceived callback.
		/// </summary>
		static Delegate cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
		static Delegate GetOnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
		{
			if (cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ == null)
				cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_);
			return cb_onLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_;
		}

		static void n_OnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLiveImageDataReceived (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards live-image data to the Java implementation, with the same local-reference
		/// cleanup as the other single-argument calls.
		/// </summary>
		[Register ("onLiveImageDataReceived", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetOnLiveImageDataReceived_Lch_alrinor_sdk_commands_ReceivedData_Handler")]
		public virtual unsafe void OnLiveImageDataReceived (global::Alrinor.Disto.Commands.ReceivedData p0)
		{
			const string __id = "onLiveImageDataReceived.(Lch/alrinor/sdk/commands/ReceivedData;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the onResponseReceived callback.
		/// </summary>
		static Delegate cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
#pragma warning disable 0169
		static Delegate GetOnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler ()
		{
			if (cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == null)
				cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_);
			return cb_onResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
		}

		static void n_OnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnResponseReceived (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a received response and its error object to Java; either argument may be null,
		/// and is then sent as a null reference.
		/// </summary>
		[Register ("onResponseReceived", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetOnResponseReceived_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler")]
		public virtual unsafe void OnResponseReceived (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1)
		{
			const string __id = "onResponseReceived.(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the pauseBTConnection callback.
		/// </summary>
		static Delegate cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
#pragma warning disable 0169
		static Delegate GetPauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler ()
		{
			if (cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ == null)
				cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_);
			return cb_pauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		}

		static void n_PauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PauseBTConnection (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the callback object to Java; a C# object implementing IBTConnectionCallback is
		/// passed by its Java handle, so Java can later call OnFinished on it.
		/// </summary>
		[Register ("pauseBTConnection", "(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", "GetPauseBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler")]
		public virtual unsafe void PauseBTConnection (global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0)
		{
			const string __id = "pauseBTConnection.(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for processCommand; the trailing J in the name marks the long second
		/// parameter.
		/// </summary>
		static Delegate cb_processCommand_Lch_alrinor_sdk_commands_Command_J;
#pragma warning disable 0169
		static Delegate GetProcessCommand_Lch_alrinor_sdk_commands_Command_JHandler ()
		{
			if (cb_processCommand_Lch_alrinor_sdk_commands_Command_J == null)
				cb_processCommand_Lch_alrinor_sdk_commands_Command_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_ProcessCommand_Lch_alrinor_sdk_commands_Command_J);
			return cb_processCommand_Lch_alrinor_sdk_commands_Command_J;
		}

		/// <summary>
		/// Primitive long arguments arrive by value, so only the command object needs wrapping; the
		/// Response result is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_ProcessCommand_Lch_alrinor_sdk_commands_Command_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.Command p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Command> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ProcessCommand (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java with the command object and a long, and wraps the returned Response; the long
		/// is passed to Java as is, with no range check on this side.
		/// </summary>
		[Register ("processCommand", "(Lch/alrinor/sdk/commands/Command;J)Lch/alrinor/sdk/commands/response/Response;", "GetProcessCommand_Lch_alrinor_sdk_commands_Command_JHandler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response ProcessCommand (global::Alrinor.Disto.Commands.Command p0, long p1)
		{
			const string __id = "processCommand.(Lch/alrinor/sdk/commands/Command;J)Lch/alrinor/sdk/commands/response/Response;";
			// Only the object argument needs a local reference; the long goes straight into the
			// argument array.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_readAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
#pragma warning disable 0169
		static Delegate GetReadAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler ()
		{
			if (cb_readAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ == null)
				cb_readAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReadAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_);
			return cb_readAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		}

		static void n_ReadAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReadAllBleCharacteristics (p0);
		}
#pragma warning restore 0169

		[Register ("readAllBleCharacteristics", "(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", "GetReadAllBleCharacteristics_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler")]
		public virtual unsafe void ReadAllBleCharacteristics (global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0)
		{
			const string __id = "readAllBleCharacteristics.(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_registerReceivers;
#pragma warning disable 0169
		static Delegate GetRegisterReceiversHandler ()
		{
			if (cb_registerReceivers == null)
				cb_registerReceivers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RegisterReceivers);
			return cb_registerReceivers;
		}

		static void n_RegisterReceivers (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RegisterReceivers ();
		}
#pragma warning restore 0169

		[Register ("registerReceivers", "()V", "GetRegisterReceiversHandler")]
		public abstract void RegisterReceivers ();

		static Delegate cb_saveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
#pragma warning disable 0169
		static Delegate GetSaveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler ()
		{
			if (cb_saveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == null)
				cb_saveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_);
			return cb_saveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
		}

		static void n_SaveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SaveResponseData (p0, p1);
		}
#pragma warning restore 0169

		[Register ("saveResponseData", "(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetSaveResponseData_Lch_alrinor_sdk_commands_ReceivedData_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler")]
		public virtual unsafe void SaveResponseData (global::Alrinor.Disto.Commands.ReceivedData p0, global::Alrinor.Disto.ErrorHandling.ErrorObject p1)
		{
			const string __id = "saveResponseData.(Lch/alrinor/sdk/commands/ReceivedData;Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the one-argument sendCommand overload; each overload has its own
		/// cache and connector because Java tells them apart by signature.
		/// </summary>
		static Delegate cb_sendCommand_Lch_alrinor_sdk_Types_Commands_;
#pragma warning disable 0169
		static Delegate GetSendCommand_Lch_alrinor_sdk_Types_Commands_Handler ()
		{
			if (cb_sendCommand_Lch_alrinor_sdk_Types_Commands_ == null)
				cb_sendCommand_Lch_alrinor_sdk_Types_Commands_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendCommand_Lch_alrinor_sdk_Types_Commands_);
			return cb_sendCommand_Lch_alrinor_sdk_Types_Commands_;
		}

		static IntPtr n_SendCommand_Lch_alrinor_sdk_Types_Commands_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Types.Commands p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCommand (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract one-argument overload. Of the five sendCommand overloads, three are abstract,
		/// the String one among them, and two are virtual and forward to Java.
		/// </summary>
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_Handler")]
		public abstract global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (global::Alrinor.Disto.Types.Commands p0);

		/// <summary>
		/// Delegate cache for the sendCommand overload taking a command and a Java List of strings.
		/// </summary>
		static Delegate cb_sendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetSendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler ()
		{
			if (cb_sendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ == null)
				cb_sendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_);
			return cb_sendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_;
		}

		static IntPtr n_SendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Types.Commands p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java list argument is wrapped as a managed IList without taking over the
			// caller's reference, since Java still owns it.
			global::System.Collections.Generic.IList<string> p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCommand (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract overload taking a list of string parameters; subclasses implement it.
		/// </summary>
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler")]
		public abstract global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (global::Alrinor.Disto.Types.Commands p0, global::System.Collections.Generic.IList<string> p1);

		/// <summary>
		/// Delegate cache for the sendCommand overload taking a command and a long.
		/// </summary>
		static Delegate cb_sendCommand_Lch_alrinor_sdk_Types_Commands_J;
#pragma warning disable 0169
		static Delegate GetSendCommand_Lch_alrinor_sdk_Types_Commands_JHandler ()
		{
			if (cb_sendCommand_Lch_alrinor_sdk_Types_Commands_J == null)
				cb_sendCommand_Lch_alrinor_sdk_Types_Commands_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_SendCommand_Lch_alrinor_sdk_Types_Commands_J);
			return cb_sendCommand_Lch_alrinor_sdk_Types_Commands_J;
		}

		static IntPtr n_SendCommand_Lch_alrinor_sdk_Types_Commands_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Types.Commands p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCommand (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual overload with a long argument; the base form calls the Java method and wraps the
		/// Response it returns.
		/// </summary>
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;J)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_JHandler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (global::Alrinor.Disto.Types.Commands p0, long p1)
		{
			const string __id = "sendCommand.(Lch/alrinor/sdk/Types$Commands;J)Lch/alrinor/sdk/commands/response/Response;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the three-argument sendCommand overload.
		/// </summary>
		static Delegate cb_sendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_;
#pragma warning disable 0169
		static Delegate GetSendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_Handler ()
		{
			if (cb_sendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_ == null)
				cb_sendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr, IntPtr>) n_SendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_);
			return cb_sendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_;
		}

		static IntPtr n_SendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, IntPtr native_p2)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Types.Commands p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> p2 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCommand (p0, p1, p2));
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual overload combining a long and a list of strings; it forwards all three to Java.
		/// </summary>
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;JLjava/util/List;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_JLjava_util_List_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (global::Alrinor.Disto.Types.Commands p0, long p1, global::System.Collections.Generic.IList<string> p2)
		{
			const string __id = "sendCommand.(Lch/alrinor/sdk/Types$Commands;JLjava/util/List;)Lch/alrinor/sdk/commands/response/Response;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				// Builds a Java List from the managed list for the duration of the call; it is
				// freed in its own finally block, nested inside the one for the command reference.
				IntPtr native_p2 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p2);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (p1);
					__args [2] = new JniArgumentValue (native_p2);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p2);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the sendCommand overload keyed by a command string and a long.
		/// </summary>
		static Delegate cb_sendCommand_Ljava_lang_String_J;
#pragma warning disable 0169
		static Delegate GetSendCommand_Ljava_lang_String_JHandler ()
		{
			if (cb_sendCommand_Ljava_lang_String_J == null)
				cb_sendCommand_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_SendCommand_Ljava_lang_String_J);
			return cb_sendCommand_Ljava_lang_String_J;
		}

		static IntPtr n_SendCommand_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the incoming Java string into a managed string before the abstract overload
			// is called.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCommand (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract string-keyed overload; subclasses decide how a raw command string is sent.
		/// </summary>
		[Register ("sendCommand", "(Ljava/lang/String;J)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Ljava_lang_String_JHandler")]
		public abstract global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (string p0, long p1);

		/// <summary>
		/// Delegate cache for the absolute motor-position call; the DDZ suffix is the JNI form of
		/// double, double, boolean.
		/// </summary>
		static Delegate cb_sendCommandMotorPositionAbsolute_DDZ;
#pragma warning disable 0169
		static Delegate GetSendCommandMotorPositionAbsolute_DDZHandler ()
		{
			if (cb_sendCommandMotorPositionAbsolute_DDZ == null)
				cb_sendCommandMotorPositionAbsolute_DDZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double, double, bool>) n_SendCommandMotorPositionAbsolute_DDZ);
			return cb_sendCommandMotorPositionAbsolute_DDZ;
		}

		static void n_SendCommandMotorPositionAbsolute_DDZ (IntPtr jnienv, IntPtr native__this, double p0, double p1, bool p2)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMotorPositionAbsolute (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards two doubles and a boolean to Java; all are primitives, so no references are
		/// created and no cleanup is needed.
		/// </summary>
		[Register ("sendCommandMotorPositionAbsolute", "(DDZ)V", "GetSendCommandMotorPositionAbsolute_DDZHandler")]
		public virtual unsafe void SendCommandMotorPositionAbsolute (double p0, double p1, bool p2)
		{
			const string __id = "sendCommandMotorPositionAbsolute.(DDZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the relative motor-position call, with the same DDZ parameter shape.
		/// </summary>
		static Delegate cb_sendCommandMotorPositionRelative_DDZ;
#pragma warning disable 0169
		static Delegate GetSendCommandMotorPositionRelative_DDZHandler ()
		{
			if (cb_sendCommandMotorPositionRelative_DDZ == null)
				cb_sendCommandMotorPositionRelative_DDZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double, double, bool>) n_SendCommandMotorPositionRelative_DDZ);
			return cb_sendCommandMotorPositionRelative_DDZ;
		}

		static void n_SendCommandMotorPositionRelative_DDZ (IntPtr jnienv, IntPtr native__this, double p0, double p1, bool p2)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMotorPositionRelative (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Relative counterpart of the absolute call; the three values are passed unchanged to the
		/// Java method.
		/// </summary>
		[Register ("sendCommandMotorPositionRelative", "(DDZ)V", "GetSendCommandMotorPositionRelative_DDZHandler")]
		public virtual unsafe void SendCommandMotorPositionRelative (double p0, double p1, bool p2)
		{
			const string __id = "sendCommandMotorPositionRelative.(DDZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the move-down command taking an int.
		/// </summary>
		static Delegate cb_sendCommandMoveMotorDown_I;
#pragma warning disable 0169
		static Delegate GetSendCommandMoveMotorDown_IHandler ()
		{
			if (cb_sendCommandMoveMotorDown_I == null)
				cb_sendCommandMoveMotorDown_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SendCommandMoveMotorDown_I);
			return cb_sendCommandMoveMotorDown_I;
		}

		static void n_SendCommandMoveMotorDown_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMoveMotorDown (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one int to Java; like the other three move methods, it validates nothing on the
		/// managed side.
		/// </summary>
		[Register ("sendCommandMoveMotorDown", "(I)V", "GetSendCommandMoveMotorDown_IHandler")]
		public virtual unsafe void SendCommandMoveMotorDown (int p0)
		{
			const string __id = "sendCommandMoveMotorDown.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_sendCommandMoveMotorLeft_I;
#pragma warning disable 0169
		static Delegate GetSendCommandMoveMotorLeft_IHandler ()
		{
			if (cb_sendCommandMoveMotorLeft_I == null)
				cb_sendCommandMoveMotorLeft_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SendCommandMoveMotorLeft_I);
			return cb_sendCommandMoveMotorLeft_I;
		}

		static void n_SendCommandMoveMotorLeft_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMoveMotorLeft (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int-forwarding shape as SendCommandMoveMotorDown, calling Java's
		/// sendCommandMoveMotorLeft.
		/// </summary>
		[Register ("sendCommandMoveMotorLeft", "(I)V", "GetSendCommandMoveMotorLeft_IHandler")]
		public virtual unsafe void SendCommandMoveMotorLeft (int p0)
		{
			const string __id = "sendCommandMoveMotorLeft.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_sendCommandMoveMotorRight_I;
#pragma warning disable 0169
		static Delegate GetSendCommandMoveMotorRight_IHandler ()
		{
			if (cb_sendCommandMoveMotorRight_I == null)
				cb_sendCommandMoveMotorRight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SendCommandMoveMotorRight_I);
			return cb_sendCommandMoveMotorRight_I;
		}

		static void n_SendCommandMoveMotorRight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMoveMotorRight (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's sendCommandMoveMotorRight with the int argument.
		/// </summary>
		[Register ("sendCommandMoveMotorRight", "(I)V", "GetSendCommandMoveMotorRight_IHandler")]
		public virtual unsafe void SendCommandMoveMotorRight (int p0)
		{
			const string __id = "sendCommandMoveMotorRight.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_sendCommandMoveMotorUp_I;
#pragma warning disable 0169
		static Delegate GetSendCommandMoveMotorUp_IHandler ()
		{
			if (cb_sendCommandMoveMotorUp_I == null)
				cb_sendCommandMoveMotorUp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SendCommandMoveMotorUp_I);
			return cb_sendCommandMoveMotorUp_I;
		}

		static void n_SendCommandMoveMotorUp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandMoveMotorUp (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's sendCommandMoveMotorUp with the int argument.
		/// </summary>
		[Register ("sendCommandMoveMotorUp", "(I)V", "GetSendCommandMoveMotorUp_IHandler")]
		public virtual unsafe void SendCommandMoveMotorUp (int p0)
		{
			const string __id = "sendCommandMoveMotorUp.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_sendCommandPositionStopHorizontal;
#pragma warning disable 0169
		static Delegate GetSendCommandPositionStopHorizontalHandler ()
		{
			if (cb_sendCommandPositionStopHorizontal == null)
				cb_sendCommandPositionStopHorizontal = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SendCommandPositionStopHorizontal);
			return cb_sendCommandPositionStopHorizontal;
		}

		static void n_SendCommandPositionStopHorizontal (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandPositionStopHorizontal ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Argument-free call to the Java horizontal stop method.
		/// </summary>
		[Register ("sendCommandPositionStopHorizontal", "()V", "GetSendCommandPositionStopHorizontalHandler")]
		public virtual unsafe void SendCommandPositionStopHorizontal ()
		{
			const string __id = "sendCommandPositionStopHorizontal.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_sendCommandPositionStopVertical;
#pragma warning disable 0169
		static Delegate GetSendCommandPositionStopVerticalHandler ()
		{
			if (cb_sendCommandPositionStopVertical == null)
				cb_sendCommandPositionStopVertical = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SendCommandPositionStopVertical);
			return cb_sendCommandPositionStopVertical;
		}

		static void n_SendCommandPositionStopVertical (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendCommandPositionStopVertical ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Argument-free call to the Java vertical stop method.
		/// </summary>
		[Register ("sendCommandPositionStopVertical", "()V", "GetSendCommandPositionStopVerticalHandler")]
		public virtual unsafe void SendCommandPositionStopVertical ()
		{
			const string __id = "sendCommandPositionStopVertical.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_sendCustomCommand_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendCustomCommand_Ljava_lang_String_Handler ()
		{
			if (cb_sendCustomCommand_Ljava_lang_String_ == null)
				cb_sendCustomCommand_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendCustomCommand_Ljava_lang_String_);
			return cb_sendCustomCommand_Ljava_lang_String_;
		}

		static IntPtr n_SendCustomCommand_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCustomCommand (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a command given as a string and wraps the Java Response; unlike the abstract
		/// string-keyed SendCommand, this one is virtual and has a Java implementation.
		/// </summary>
		[Register ("sendCustomCommand", "(Ljava/lang/String;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCustomCommand_Ljava_lang_String_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCustomCommand (string p0)
		{
			const string __id = "sendCustomCommand.(Ljava/lang/String;)Lch/alrinor/sdk/commands/response/Response;";
			// The string argument becomes a new Java string local reference, which is freed after
			// the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_sendCustomCommand_Ljava_lang_String_J;
#pragma warning disable 0169
		static Delegate GetSendCustomCommand_Ljava_lang_String_JHandler ()
		{
			if (cb_sendCustomCommand_Ljava_lang_String_J == null)
				cb_sendCustomCommand_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_SendCustomCommand_Ljava_lang_String_J);
			return cb_sendCustomCommand_Ljava_lang_String_J;
		}

		static IntPtr n_SendCustomCommand_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendCustomCommand (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Overload that adds a long argument, forwarded to Java unchanged.
		/// </summary>
		[Register ("sendCustomCommand", "(Ljava/lang/String;J)Lch/alrinor/sdk/commands/response/Response;", "GetSendCustomCommand_Ljava_lang_String_JHandler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCustomCommand (string p0, long p1)
		{
			const string __id = "sendCustomCommand.(Ljava/lang/String;J)Lch/alrinor/sdk/commands/response/Response;";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_;
#pragma warning disable 0169
		static Delegate GetSetConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_Handler ()
		{
			if (cb_setConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_ == null)
				cb_setConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_);
			return cb_setConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_;
		}

		static void n_SetConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IConnectionListener p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IConnectionListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetConnectionListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Installs the Java connection listener; the Connection event's add and remove accessors
		/// call this method, so an override also sees those calls.
		/// </summary>
		[Register ("setConnectionListener", "(Lch/alrinor/sdk/Devices/Device$ConnectionListener;)V", "GetSetConnectionListener_Lch_alrinor_sdk_Devices_Device_ConnectionListener_Handler")]
		public virtual unsafe void SetConnectionListener (global::Alrinor.Disto.Devices.Device.IConnectionListener p0)
		{
			const string __id = "setConnectionListener.(Lch/alrinor/sdk/Devices/Device$ConnectionListener;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setConnectionParameters;
#pragma warning disable 0169
		static Delegate GetSetConnectionParametersHandler ()
		{
			if (cb_setConnectionParameters == null)
				cb_setConnectionParameters = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetConnectionParameters);
			return cb_setConnectionParameters;
		}

		static void n_SetConnectionParameters (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetConnectionParameters ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract protected hook that subclasses must implement; it is reached from Java through
		/// n_SetConnectionParameters.
		/// </summary>
		[Register ("setConnectionParameters", "()V", "GetSetConnectionParametersHandler")]
		protected abstract void SetConnectionParameters ();

		static Delegate cb_setCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_;
#pragma warning disable 0169
		static Delegate GetSetCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_Handler ()
		{
			if (cb_setCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_ == null)
				cb_setCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_);
			return cb_setCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_;
		}

		static void n_SetCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.DeviceState p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.DeviceState> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCurrentState (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one of the DeviceState enum values to Java.
		/// </summary>
		[Register ("setCurrentState", "(Lch/alrinor/sdk/Devices/Device$DeviceState;)V", "GetSetCurrentState_Lch_alrinor_sdk_Devices_Device_DeviceState_Handler")]
		public virtual unsafe void SetCurrentState (global::Alrinor.Disto.Devices.Device.DeviceState p0)
		{
			const string __id = "setCurrentState.(Lch/alrinor/sdk/Devices/Device$DeviceState;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
#pragma warning disable 0169
		static Delegate GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler ()
		{
			if (cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ == null)
				cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_);
			return cb_setErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_;
		}

		static void n_SetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Listeners.IErrorListener p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetErrorListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Installs the Java error listener; the Error event uses this setter, passing null when
		/// its last handler is removed.
		/// </summary>
		[Register ("setErrorListener", "(Lch/alrinor/sdk/Listeners/ErrorListener;)V", "GetSetErrorListener_Lch_alrinor_sdk_Listeners_ErrorListener_Handler")]
		public virtual unsafe void SetErrorListener (global::Alrinor.Disto.Listeners.IErrorListener p0)
		{
			const string __id = "setErrorListener.(Lch/alrinor/sdk/Listeners/ErrorListener;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_;
#pragma warning disable 0169
		static Delegate GetSetReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_Handler ()
		{
			if (cb_setReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_ == null)
				cb_setReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_);
			return cb_setReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_;
		}

		static void n_SetReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Listeners.IReceivedDataListener p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Listeners.IReceivedDataListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetReceiveDataListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Installs the received-data listener; the ReceiveData event accessors call it in the same
		/// way.
		/// </summary>
		[Register ("setReceiveDataListener", "(Lch/alrinor/sdk/Listeners/ReceivedDataListener;)V", "GetSetReceiveDataListener_Lch_alrinor_sdk_Listeners_ReceivedDataListener_Handler")]
		public virtual unsafe void SetReceiveDataListener (global::Alrinor.Disto.Listeners.IReceivedDataListener p0)
		{
			const string __id = "setReceiveDataListener.(Lch/alrinor/sdk/Listeners/ReceivedDataListener;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setupConnectionManager;
#pragma warning disable 0169
		static Delegate GetSetupConnectionManagerHandler ()
		{
			if (cb_setupConnectionManager == null)
				cb_setupConnectionManager = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetupConnectionManager);
			return cb_setupConnectionManager;
		}

		static void n_SetupConnectionManager (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetupConnectionManager ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected virtual with a Java body: subclasses may override it and call base to keep the
		/// Java setup.
		/// </summary>
		[Register ("setupConnectionManager", "()V", "GetSetupConnectionManagerHandler")]
		protected virtual unsafe void SetupConnectionManager ()
		{
			const string __id = "setupConnectionManager.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
#pragma warning disable 0169
		static Delegate GetStartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler ()
		{
			if (cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ == null)
				cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_);
			return cb_startBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_;
		}

		static void n_StartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartBTConnection (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Bluetooth connection callback to Java; the callback object must stay alive on
		/// the Java side until Java calls OnFinished.
		/// </summary>
		[Register ("startBTConnection", "(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V", "GetStartBTConnection_Lch_alrinor_sdk_Devices_Device_BTConnectionCallback_Handler")]
		public virtual unsafe void StartBTConnection (global::Alrinor.Disto.Devices.Device.IBTConnectionCallback p0)
		{
			const string __id = "startBTConnection.(Lch/alrinor/sdk/Devices/Device$BTConnectionCallback;)V";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_unpairDevice;
#pragma warning disable 0169
		static Delegate GetUnpairDeviceHandler ()
		{
			if (cb_unpairDevice == null)
				cb_unpairDevice = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnpairDevice);
			return cb_unpairDevice;
		}

		static void n_UnpairDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnpairDevice ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Argument-free call to the Java unpairDevice method.
		/// </summary>
		[Register ("unpairDevice", "()V", "GetUnpairDeviceHandler")]
		public virtual unsafe void UnpairDevice ()
		{
			const string __id = "unpairDevice.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_unregisterReceivers;
#pragma warning disable 0169
		static Delegate GetUnregisterReceiversHandler ()
		{
			if (cb_unregisterReceivers == null)
				cb_unregisterReceivers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnregisterReceivers);
			return cb_unregisterReceivers;
		}

		static void n_UnregisterReceivers (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterReceivers ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Argument-free call to Java's unregisterReceivers, while the matching RegisterReceivers
		/// is abstract and has no Java body on this side.
		/// </summary>
		[Register ("unregisterReceivers", "()V", "GetUnregisterReceiversHandler")]
		public virtual unsafe void UnregisterReceivers ()
		{
			const string __id = "unregisterReceivers.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_updateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_;
#pragma warning disable 0169
		static Delegate GetUpdateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_Handler ()
		{
			if (cb_updateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_ == null)
				cb_updateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_);
			return cb_updateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_;
		}

		static IntPtr n_UpdateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Alrinor.Disto.Devices.Device __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate p0 = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener p1 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.UpdateDeviceFirmwareWithFirmwareUpdate (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Starts a firmware update with the given update data and progress listener, returning
		/// Java's ResponseUpdate wrapped as a managed peer.
		/// </summary>
		[Register ("updateDeviceFirmwareWithFirmwareUpdate", "(Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;Lch/alrinor/sdk/Devices/Device$UpdateDeviceListener;)Lch/alrinor/sdk/commands/response/ResponseUpdate;", "GetUpdateDeviceFirmwareWithFirmwareUpdate_Lch_alrinor_sdk_update_FirmwareUpdate_DataClasses_FirmwareUpdate_Lch_alrinor_sdk_Devices_Device_UpdateDeviceListener_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.ResponseUpdate UpdateDeviceFirmwareWithFirmwareUpdate (global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate p0, global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener p1)
		{
			const string __id = "updateDeviceFirmwareWithFirmwareUpdate.(Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate;Lch/alrinor/sdk/Devices/Device$UpdateDeviceListener;)Lch/alrinor/sdk/commands/response/ResponseUpdate;";
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.ResponseUpdate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Wraps a Java object that implements the callback interface but has no managed peer, so
		/// managed code can call OnFinished on it.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$BTConnectionCallback", DoNotGenerateAcw=true)]
		internal class IBTConnectionCallbackInvoker : Java.Lang.Object, IBTConnectionCallback {

			/// <summary>
			/// Static handle of the Java interface type itself, used only by Validate for the
			/// instance-of check.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike Device, the invoker reports the object's actual class here, so dispatch is
			/// judged against the real implementing class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Per-instance global reference to the wrapped object's own class, taken in the
			/// constructor and freed in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Helper that returns the managed view of a Java handle, reusing an existing peer or
			/// creating an invoker as the runtime decides.
			/// </summary>
			public static Device.IBTConnectionCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Device.IBTConnectionCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so a wrong Java type fails with
			/// InvalidCastException instead of producing an invoker whose method lookups fail
			/// later.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Devices.Device.BTConnectionCallback"));
				return handle;
			}

			/// <summary>
			/// Frees the class global reference before the base disposal and zeroes it, so a second
			/// Dispose call does not delete it twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Takes the object's class as a local reference, promotes it to a global one that
			/// outlives this call, then drops the local one.
			/// </summary>
			public IBTConnectionCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onFinished;
#pragma warning disable 0169
			static Delegate GetOnFinishedHandler ()
			{
				if (cb_onFinished == null)
					cb_onFinished = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFinished);
				return cb_onFinished;
			}

			static void n_OnFinished (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Devices.Device.IBTConnectionCallback __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IBTConnectionCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnFinished ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker instance; it is looked up on the object's class on
			/// first call and reused afterwards.
			/// </summary>
			IntPtr id_onFinished;
			public unsafe void OnFinished ()
			{
				// The lookup is lazy, so an implementing class that lacks onFinished fails only
				// when the method is first called.
				if (id_onFinished == IntPtr.Zero)
					id_onFinished = JNIEnv.GetMethodID (class_ref, "onFinished", "()V");
				JNIEnv.CallVoidMethod (Handle, id_onFinished);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Devices/Device$BTConnectionCallback", typeof (IBTConnectionCallbackInvoker));
		}

		/// <summary>
		/// Managed form of the Java callback interface; the Register attribute points the runtime
		/// to the invoker type for Java objects without a managed peer.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$BTConnectionCallback", "", "Alrinor.Disto.Devices.Device/IBTConnectionCallbackInvoker")]
		public interface IBTConnectionCallback : IJavaObject, IDisposable {

			[global::Android.Runtime.Register ("onFinished", "()V", "GetOnFinishedHandler:Alrinor.Disto.Devices.Device/IBTConnectionCallbackInvoker, Alrinor.Disto")]
			void OnFinished ();

		}

		/// <summary>
		/// Invoker for Java objects implementing the connection listener, built the same way as the
		/// callback invoker above.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$ConnectionListener", DoNotGenerateAcw=true)]
		internal class IConnectionListenerInvoker : Java.Lang.Object, IConnectionListener {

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

			public static Device.IConnectionListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Device.IConnectionListener> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that are not instances of the Java listener interface, raising
			/// InvalidCastException with both class names.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Devices.Device.ConnectionListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference taken in the constructor, then lets the base
			/// class release the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IConnectionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_;
#pragma warning disable 0169
			static Delegate GetOnConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_Handler ()
			{
				if (cb_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_ == null)
					cb_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_);
				return cb_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_;
			}

			/// <summary>
			/// Java-to-managed bridge for a managed listener implementation: both arguments are
			/// wrapped as peers without taking over the caller's references.
			/// </summary>
			static void n_OnConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_device, IntPtr native_connectionState)
			{
				global::Alrinor.Disto.Devices.Device.IConnectionListener __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IConnectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Devices.Device device = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device> (native_device, JniHandleOwnership.DoNotTransfer);
				global::Alrinor.Disto.Devices.Device.ConnectionState connectionState = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.ConnectionState> (native_connectionState, JniHandleOwnership.DoNotTransfer);
				__this.OnConnectionStateChanged (device, connectionState);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance cache of the onConnectionStateChanged method ID, filled on the first
			/// call.
			/// </summary>
			IntPtr id_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_;
			public unsafe void OnConnectionStateChanged (global::Alrinor.Disto.Devices.Device device, global::Alrinor.Disto.Devices.Device.ConnectionState connectionState)
			{
				if (id_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_ == IntPtr.Zero)
					id_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_ = JNIEnv.GetMethodID (class_ref, "onConnectionStateChanged", "(Lch/alrinor/sdk/Devices/Device;Lch/alrinor/sdk/Devices/Device$ConnectionState;)V");
				// The JValue array takes the handles of the two wrapped objects directly, so no
				// new local references are created and none need freeing.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (device);
				__args [1] = new JValue (connectionState);
				JNIEnv.CallVoidMethod  (Handle, id_onConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_, __args);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Devices/Device$ConnectionListener", typeof (IConnectionListenerInvoker));
		}

		[global::Android.Runtime.Register ("ch/alrinor/sdk/Devices/Device$ConnectionListener", "", "Alrinor.Disto.Devices.Device/IConnectionListenerInvoker")]
		public interface IConnectionListener : IJavaObject, IDisposable {

			[global::Android.Runtime.Register ("onConnectionStateChanged", "(Lch/alrinor/sdk/Devices/Device;Lch/alrinor/sdk/Devices/Device$ConnectionState;)V", "GetOnConnectionStateChanged_Lch_alrinor_sdk_Devices_Device_Lch_alrinor_sdk_Devices_Device_ConnectionState_Handler:Alrinor.Disto.Devices.Device/IConnectionListenerInvoker, Alrinor.Disto")]
			void OnConnectionStateChanged (global::Alrinor.Disto.Devices.Device device, global::Alrinor.Disto.Devices.Device.ConnectionState connectionState);
		}

		/// <summary>
		/// Carries the two arguments of a connection-state change to C# event handlers; the values
		/// are stored once and exposed read-only.
		/// </summary>
		public class ConnectionEventArgs : EventArgs {

			public ConnectionEventArgs (Device device, Device.ConnectionState connectionState)
			{
				this.device = device;
				this.connectionState = connectionState;
			}

			Device device;
			public global::Alrinor.Disto.Devices.Device Device {
				get { return device; }
			}

			Device.ConnectionState connectionState;
			public global::Alrinor.Disto.Devices.Device.ConnectionState ConnectionState {
				get { return connectionState; }
			}
		}

		/// <summary>
		/// Java-visible adapter that turns onConnectionStateChanged calls into the Connection
		/// event; it exists only while at least one handler is attached.
		/// </summary>
		[global::Android.Runtime.Register ("mono/ch/alrinor/sdk/Devices/Device_ConnectionListenerImplementor")]
		internal sealed class IConnectionListenerImplementor : global::Java.Lang.Object, IConnectionListener {
			object sender;

			/// <summary>
			/// Creates the Java half of the adapter first, attaches the handle, then finishes
			/// construction, and only afterwards stores the sender that later events carry.
			/// </summary>
			public IConnectionListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/ch/alrinor/sdk/Devices/Device_ConnectionListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// Multicast delegate that the event accessors add to and remove from; it is a public
			/// field so that the helper lambdas can update it.
			/// </summary>
			public global::System.EventHandler<ConnectionEventArgs> Handler;
			public void OnConnectionStateChanged (global::Alrinor.Disto.Devices.Device device, global::Alrinor.Disto.Devices.Device.ConnectionState connectionState)
			{
				// Copies the delegate to a local first, so a handler removed on another thread
				// between the null check and the call cannot cause a null dereference.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Alrinor.Disto.Devices.Device.ConnectionEventArgs (device, connectionState));
			}

			/// <summary>
			/// The event helper's test for detaching: true once every handler is gone, which
			/// triggers SetConnectionListener(null).
			/// </summary>
			internal static bool __IsEmpty (global::Alrinor.Disto.Devices.Device.IConnectionListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Wrapper for the Java enum of connection states; its values are Java objects fetched on
		/// demand, not C# enum constants.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$ConnectionState", DoNotGenerateAcw=true)]
		public sealed class ConnectionState : global::Java.Lang.Enum {

			[Register ("connected")]
			public static global::Alrinor.Disto.Devices.Device.ConnectionState Connected {
				get {
					const string __id = "connected.Lch/alrinor/sdk/Devices/Device$ConnectionState;";
					// Each read fetches the Java static field again and wraps it, so references
					// may differ between reads; compare with Equals.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.ConnectionState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("disconnected")]
			public static global::Alrinor.Disto.Devices.Device.ConnectionState Disconnected {
				get {
					const string __id = "disconnected.Lch/alrinor/sdk/Devices/Device$ConnectionState;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.ConnectionState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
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
			/// Internal, so instances come only from the static properties, ValueOf, Values or Java
			/// calls.
			/// </summary>
			internal ConnectionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Calls Java's static valueOf with the given name; the Java enum contract throws
			/// IllegalArgumentException for a name that matches no constant.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$ConnectionState;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.ConnectionState ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$ConnectionState;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Calls Java's values() and converts the returned Java array into a new managed array
			/// of wrappers, in Java declaration order.
			/// </summary>
			[Register ("values", "()[Lch/alrinor/sdk/Devices/Device$ConnectionState;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.ConnectionState[] Values ()
			{
				const string __id = "values.()[Lch/alrinor/sdk/Devices/Device$ConnectionState;";
				try {
					return (global::Alrinor.Disto.Devices.Device.ConnectionState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Alrinor.Disto.Devices.Device.ConnectionState));
				} finally {
				}
			}

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/Device$ConnectionState", typeof (ConnectionState));
		}

		/// <summary>
		/// Wrapper for the Java enum of device states, passed to SetCurrentState.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$DeviceState", DoNotGenerateAcw=true)]
		public sealed class DeviceState : global::Java.Lang.Enum {

			[Register ("normal")]
			public static global::Alrinor.Disto.Devices.Device.DeviceState Normal {
				get {
					const string __id = "normal.Lch/alrinor/sdk/Devices/Device$DeviceState;";
					// Reads the Java static field on each access, as in ConnectionState.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.DeviceState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("update")]
			public static global::Alrinor.Disto.Devices.Device.DeviceState Update {
				get {
					const string __id = "update.Lch/alrinor/sdk/Devices/Device$DeviceState;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.DeviceState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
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

			internal DeviceState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Looks up a DeviceState by its Java constant name through the static valueOf method.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$DeviceState;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.DeviceState ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$DeviceState;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.DeviceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Returns all DeviceState constants as a managed array built from Java's values().
			/// </summary>
			[Register ("values", "()[Lch/alrinor/sdk/Devices/Device$DeviceState;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.DeviceState[] Values ()
			{
				const string __id = "values.()[Lch/alrinor/sdk/Devices/Device$DeviceState;";
				try {
					return (global::Alrinor.Disto.Devices.Device.DeviceState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Alrinor.Disto.Devices.Device.DeviceState));
				} finally {
				}
			}

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/Device$DeviceState", typeof (DeviceState));
		}

		/// <summary>
		/// Wrapper for the Java enum of live-image speeds used by ConnectLiveChannel; the C# names
		/// use different casing from the Java constant names in the keys.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$LiveImageSpeed", DoNotGenerateAcw=true)]
		public sealed class LiveImageSpeed : global::Java.Lang.Enum {

			[Register ("FAST")]
			public static global::Alrinor.Disto.Devices.Device.LiveImageSpeed Fast {
				get {
					const string __id = "FAST.Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
					// Each access reads the Java static field FAST and wraps the result.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("MEDIUM")]
			public static global::Alrinor.Disto.Devices.Device.LiveImageSpeed Medium {
				get {
					const string __id = "MEDIUM.Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SLOW")]
			public static global::Alrinor.Disto.Devices.Device.LiveImageSpeed Slow {
				get {
					const string __id = "SLOW.Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("VERYSLOW")]
			public static global::Alrinor.Disto.Devices.Device.LiveImageSpeed Veryslow {
				get {
					const string __id = "VERYSLOW.Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("VERYVERYSLOW")]
			public static global::Alrinor.Disto.Devices.Device.LiveImageSpeed Veryveryslow {
				get {
					const string __id = "VERYVERYSLOW.Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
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

			internal LiveImageSpeed (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// ValueOf expects the Java constant names as registered, such as FAST, not the C#
			/// property names, such as Fast.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.LiveImageSpeed ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.LiveImageSpeed> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Returns the LiveImageSpeed constants in Java declaration order as a new managed
			/// array.
			/// </summary>
			[Register ("values", "()[Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;", "")]
			public static unsafe global::Alrinor.Disto.Devices.Device.LiveImageSpeed[] Values ()
			{
				const string __id = "values.()[Lch/alrinor/sdk/Devices/Device$LiveImageSpeed;";
				try {
					return (global::Alrinor.Disto.Devices.Device.LiveImageSpeed[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Alrinor.Disto.Devices.Device.LiveImageSpeed));
				} finally {
				}
			}

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/Device$LiveImageSpeed", typeof (LiveImageSpeed));
		}

		/// <summary>
		/// Invoker for Java objects implementing the firmware update listener, built like the other
		/// invokers.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$UpdateDeviceListener", DoNotGenerateAcw=true)]
		internal class IUpdateDeviceListenerInvoker : Java.Lang.Object, IUpdateDeviceListener {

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

			public static Device.IUpdateDeviceListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Device.IUpdateDeviceListener> (handle, transfer);
			}

			/// <summary>
			/// Raises InvalidCastException when the handle is not an instance of the update
			/// listener interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "ch.alrinor.sdk.Devices.Device.UpdateDeviceListener"));
				return handle;
			}

			/// <summary>
			/// Frees the per-instance class reference before the base disposal.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IUpdateDeviceListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_);
				return cb_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts both Java string arguments into managed strings before calling the
			/// listener.
			/// </summary>
			static void n_OnFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnFirmwareUpdateStarted (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache for onFirmwareUpdateStarted.
			/// </summary>
			IntPtr id_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnFirmwareUpdateStarted (string p0, string p1)
			{
				if (id_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onFirmwareUpdateStarted", "(Ljava/lang/String;Ljava/lang/String;)V");
				// Both strings become new Java local references for the call and are deleted right
				// after it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_onFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static Delegate cb_onProgress_JJ;
#pragma warning disable 0169
			static Delegate GetOnProgress_JJHandler ()
			{
				if (cb_onProgress_JJ == null)
					cb_onProgress_JJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, long>) n_OnProgress_JJ);
				return cb_onProgress_JJ;
			}

			/// <summary>
			/// Primitive long arguments pass straight through to the managed listener.
			/// </summary>
			static void n_OnProgress_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
			{
				global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.Device.IUpdateDeviceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnProgress (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache for onProgress, looked up on first call.
			/// </summary>
			IntPtr id_onProgress_JJ;
			public unsafe void OnProgress (long p0, long p1)
			{
				if (id_onProgress_JJ == IntPtr.Zero)
					id_onProgress_JJ = JNIEnv.GetMethodID (class_ref, "onProgress", "(JJ)V");
				// The two longs go into the JValue array by value, so no references need
				// releasing.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onProgress_JJ, __args);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Devices/Device$UpdateDeviceListener", typeof (IUpdateDeviceListenerInvoker));
		}

		/// <summary>
		/// Managed form of the Java firmware update listener; C# classes implementing it can be
		/// passed to UpdateDeviceFirmwareWithFirmwareUpdate.
		/// </summary>
		[Register ("ch/alrinor/sdk/Devices/Device$UpdateDeviceListener", "", "Alrinor.Disto.Devices.Device/IUpdateDeviceListenerInvoker")]
		public interface IUpdateDeviceListener : IJavaObject, IDisposable {

			[global::Android.Runtime.Register ("onFirmwareUpdateStarted", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnFirmwareUpdateStarted_Ljava_lang_String_Ljava_lang_String_Handler:Alrinor.Disto.Devices.Device/IUpdateDeviceListenerInvoker, Alrinor.Disto")]
			void OnFirmwareUpdateStarted (string p0, string p1);

			[global::Android.Runtime.Register ("onProgress", "(JJ)V", "GetOnProgress_JJHandler:Alrinor.Disto.Devices.Device/IUpdateDeviceListenerInvoker, Alrinor.Disto")]
			void OnProgress (long p0, long p1);
		}
	}
}
