/*
 * Lets managed code use a Java object's boolean values. Two of them have a getter and a setter,
 * four are read-only getters, and two methods set several values in one call. Each member forwards
 * over JNI through the shared _members table. Each member also has a static handler, named in its
 * Register attribute, that builds a delegate once. That delegate lets Java reach a managed
 * override through an n_ method, which gets the managed peer and calls the virtual member.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Alrinor.Disto.Devices
{
	/// <summary>
	/// Maps this type to an existing Java class and asks that no Java wrapper class be produced for
	/// it.
	/// </summary>
	[Register ("ch/alrinor/sdk/Devices/ScanConfig", DoNotGenerateAcw=true)]
	public class ScanConfig : Java.Lang.Object
	{
		/// <summary>
		/// Both class_ref and ThresholdClass return the Java class handle held by _members, and
		/// ThresholdType returns the managed type registered alongside it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists and is handed to managed code. The transfer value
		/// says whether this wrapper takes over the passed reference.
		/// </summary>
		protected ScanConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe ScanConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a subclass start its own registered Java class. SetHandle has to come
			// before FinishCreateInstance, which runs the Java constructor on this object's
			// handle.
			JniObjectReference peerRef = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (peerRef.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_isBleAdapterOn;
		static Delegate GetIsBleAdapterOnHandler ()
		{
			// Built on the first request and cached, so the runtime gets the same delegate each
			// time it asks for this handler.
			if (cb_isBleAdapterOn == null)
				cb_isBleAdapterOn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBleAdapterOn);
			return cb_isBleAdapterOn;
		}

		static bool n_IsBleAdapterOn (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming reference owned by Java. The lookup finds or
			// creates the managed peer, so a subclass override of IsBleAdapterOn answers the Java
			// call.
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsBleAdapterOn;
		}

		static Delegate cb_setBleAdapterOn_Z;
		static Delegate GetSetBleAdapterOn_ZHandler ()
		{
			if (cb_setBleAdapterOn_Z == null)
				cb_setBleAdapterOn_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetBleAdapterOn_Z);
			return cb_setBleAdapterOn_Z;
		}

		static void n_SetBleAdapterOn_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IsBleAdapterOn = p0;
		}

		/// <summary>
		/// The getter and setter map to two separate Java methods, each with its own handler, so a
		/// subclass can override either side on its own.
		/// </summary>
		public virtual unsafe bool IsBleAdapterOn {
			[Register ("isBleAdapterOn", "()Z", "GetIsBleAdapterOnHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isBleAdapterOn.()Z", this, null);
			}
			[Register ("setBleAdapterOn", "(Z)V", "GetSetBleAdapterOn_ZHandler")]
			set {
				// A one-slot argument array on the stack holds the value as a JNI boolean,
				// matching the single Z in "(Z)V".
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBleAdapterOn.(Z)V", this, __args);
			}
		}

		static Delegate cb_isDisto3DD;
		static Delegate GetIsDisto3DDHandler ()
		{
			if (cb_isDisto3DD == null)
				cb_isDisto3DD = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDisto3DD);
			return cb_isDisto3DD;
		}

		static bool n_IsDisto3DD (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsDisto3DD;
		}

		/// <summary>
		/// Java exposes only a getter here, so there is no setter and no setter handler.
		/// </summary>
		public virtual unsafe bool IsDisto3DD {
			[Register ("isDisto3DD", "()Z", "GetIsDisto3DDHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDisto3DD.()Z", this, null);
			}
		}

		static Delegate cb_isDistoBle;
		static Delegate GetIsDistoBleHandler ()
		{
			if (cb_isDistoBle == null)
				cb_isDistoBle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDistoBle);
			return cb_isDistoBle;
		}

		static bool n_IsDistoBle (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsDistoBle;
		}

		public virtual unsafe bool IsDistoBle {
			[Register ("isDistoBle", "()Z", "GetIsDistoBleHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDistoBle.()Z", this, null);
			}
		}

		static Delegate cb_isDistoWifi;
		static Delegate GetIsDistoWifiHandler ()
		{
			if (cb_isDistoWifi == null)
				cb_isDistoWifi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDistoWifi);
			return cb_isDistoWifi;
		}

		static bool n_IsDistoWifi (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsDistoWifi;
		}

		public virtual unsafe bool IsDistoWifi {
			[Register ("isDistoWifi", "()Z", "GetIsDistoWifiHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDistoWifi.()Z", this, null);
			}
		}

		static Delegate cb_isWifiAdapterOn;
		static Delegate GetIsWifiAdapterOnHandler ()
		{
			if (cb_isWifiAdapterOn == null)
				cb_isWifiAdapterOn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsWifiAdapterOn);
			return cb_isWifiAdapterOn;
		}

		static bool n_IsWifiAdapterOn (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsWifiAdapterOn;
		}

		static Delegate cb_setWifiAdapterOn_Z;
		static Delegate GetSetWifiAdapterOn_ZHandler ()
		{
			if (cb_setWifiAdapterOn_Z == null)
				cb_setWifiAdapterOn_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetWifiAdapterOn_Z);
			return cb_setWifiAdapterOn_Z;
		}

		static void n_SetWifiAdapterOn_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IsWifiAdapterOn = p0;
		}

		public virtual unsafe bool IsWifiAdapterOn {
			[Register ("isWifiAdapterOn", "()Z", "GetIsWifiAdapterOnHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isWifiAdapterOn.()Z", this, null);
			}
			[Register ("setWifiAdapterOn", "(Z)V", "GetSetWifiAdapterOn_ZHandler")]
			set {
				// Same pattern as the IsBleAdapterOn setter, with one boolean slot for "(Z)V".
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWifiAdapterOn.(Z)V", this, __args);
			}
		}

		static Delegate cb_isYeti;
		static Delegate GetIsYetiHandler ()
		{
			if (cb_isYeti == null)
				cb_isYeti = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsYeti);
			return cb_isYeti;
		}

		static bool n_IsYeti (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsYeti;
		}

		public virtual unsafe bool IsYeti {
			[Register ("isYeti", "()Z", "GetIsYetiHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isYeti.()Z", this, null);
			}
		}

		static Delegate cb_setConnection_ZZ;
		static Delegate GetSetConnection_ZZHandler ()
		{
			if (cb_setConnection_ZZ == null)
				cb_setConnection_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool>) n_SetConnection_ZZ);
			return cb_setConnection_ZZ;
		}

		/// <summary>
		/// p0 and p1 arrive in the same order as the Java parameters and are handed on unchanged.
		/// </summary>
		static void n_SetConnection_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetConnection (p0, p1);
		}

		[Register ("setConnection", "(ZZ)V", "GetSetConnection_ZZHandler")]
		public virtual unsafe void SetConnection (bool p0, bool p1)
		{
			// Slot order is parameter order. SetConnection(true, false) passes true as the first
			// boolean of "(ZZ)V" and false as the second.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setConnection.(ZZ)V", this, __args);
		}

		static Delegate cb_setDevices_ZZZZ;
		static Delegate GetSetDevices_ZZZZHandler ()
		{
			if (cb_setDevices_ZZZZ == null)
				cb_setDevices_ZZZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool, bool, bool>) n_SetDevices_ZZZZ);
			return cb_setDevices_ZZZZ;
		}

		static void n_SetDevices_ZZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2, bool p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ScanConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetDevices (p0, p1, p2, p3);
		}

		[Register ("setDevices", "(ZZZZ)V", "GetSetDevices_ZZZZHandler")]
		public virtual unsafe void SetDevices (bool p0, bool p1, bool p2, bool p3)
		{
			// For SetDevices(true, false, false, true), slots 0 to 3 hold true, false, false,
			// true, matching the four Z entries of "(ZZZZ)V" from left to right. The stack array
			// lasts only until the method returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDevices.(ZZZZ)V", this, __args);
		}

		/// <summary>
		/// Binds the Java class path to this managed type. Every member above gets its class handle
		/// and method IDs through this table. Being static readonly, it is set up once, before the
		/// type's statics are first used.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/ScanConfig", typeof (ScanConfig));
	}
}
