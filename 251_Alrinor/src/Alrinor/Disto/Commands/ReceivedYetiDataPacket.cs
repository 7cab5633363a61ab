/*
 * Exposes a Java packet class and six nested Java classes as .NET types, so C# code can read the
 * sensor, measurement and text parts of a received YETI packet through JNI. Each getter builds a
 * "name.signature" id and asks its class's static _members table to invoke the Java method, then
 * turns the result into a managed wrapper, a .NET string or a primitive. For each virtual member,
 * a static connector named in its Register attribute builds and caches a delegate to an n_
 * callback, through which Java reaches a managed override. The set methods and the nested
 * constructors pass a byte array or string to Java and copy arrays back afterwards. The nested
 * wrappers keep no instance state of their own: every value lives on, and is read from, the Java
 * object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands {


	/// <summary>
	///  <para>A received YETI packet.</para>
	/// </summary>
	/// <java-name>ch/alrinor/sdk/commands/ReceivedYetiDataPacket</java-name>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket", DoNotGenerateAcw=true)]
	public class ReceivedYetiDataPacket : global::Alrinor.Disto.Commands.ReceivedDataPacket {


		/// <summary>
		/// Cached connector delegate for getAccelerationAndRotation. It stays null until
		/// GetGetAccelerationAndRotationHandler first runs, which the runtime does when it binds a
		/// managed subclass that overrides this property.
		/// </summary>
		static Delegate cb_getAccelerationAndRotation;

		/// <summary>
		/// Reads the packet's acceleration-and-rotation part from the Java object. No managed copy
		/// is kept, so every read crosses into Java and returns whatever the Java method gives back
		/// at that moment.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation AccelerationAndRotation {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getAccelerationAndRotation' and count(parameter)=0]"
			[Register ("getAccelerationAndRotation", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiAccelerationAndRotation;", "GetGetAccelerationAndRotationHandler")]
			get {
				// The id is the Java method name and its JNI signature joined by a dot. _members
				// looks the method up and caches it by this key, so a mismatch with the Java class
				// shows up as a lookup failure at call time, not at compile time.
				const string __id = "getAccelerationAndRotation.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiAccelerationAndRotation;";
				// The call returns a local reference. TransferLocalRef lets GetObject take it over
				// and free it, handing back the managed peer already registered for that Java
				// object or a new YetiAccelerationAndRotation wrapper. When this instance's
				// runtime type is a managed subclass, _members makes the call non-virtually on
				// this Java class, so base.AccelerationAndRotation inside an override does not
				// loop back into the override.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector named by the third Register argument. The first call creates the wrapped
		/// delegate and stores it in the static field; later calls return that same instance, and
		/// the static reference keeps the delegate alive for as long as Java may call through it.
		/// </summary>
		static Delegate GetGetAccelerationAndRotationHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so a managed exception raised
			// inside it is passed on to Java instead of unwinding through native frames.
			if (cb_getAccelerationAndRotation == null)
				cb_getAccelerationAndRotation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccelerationAndRotation);
			return cb_getAccelerationAndRotation;
		}

		/// <summary>
		/// Entry point for Java calls to getAccelerationAndRotation on an object whose managed peer
		/// overrides the property; jnienv is the calling thread's JNI environment and native__this
		/// the Java receiver.
		/// </summary>
		static IntPtr n_GetAccelerationAndRotation (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the receiver reference belongs to the JNI call frame; the
			// managed side only looks up the existing peer and must not free it.
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the Java object behind the
			// returned wrapper; the JNI frame releases it once the native method returns.
			return JNIEnv.ToLocalJniHandle (__this.AccelerationAndRotation);
		}

		/// <summary>
		/// Cached connector delegate for getBasicMeasurements, filled on first request like the
		/// other cb_ fields in this class.
		/// </summary>
		static Delegate cb_getBasicMeasurements;

		/// <summary>
		/// Reads the basic measurement record; the returned wrapper exposes direction, distance and
		/// inclination values together with a short unit code for each.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements BasicMeasurements {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getBasicMeasurements' and count(parameter)=0]"
			[Register ("getBasicMeasurements", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiBasicMeasurements;", "GetGetBasicMeasurementsHandler")]
			get {
				// The return type in the signature uses "$" because YetiBasicMeasurements is a
				// nested Java class; JNI names nested classes by their binary name, so a "." in
				// that place would not resolve.
				const string __id = "getBasicMeasurements.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiBasicMeasurements;";
				// Same conversion as AccelerationAndRotation: GetObject takes over the local
				// reference, frees it and returns a YetiBasicMeasurements peer.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetBasicMeasurements; the Func returns
		/// IntPtr because an object result crosses JNI as a reference.
		/// </summary>
		static Delegate GetGetBasicMeasurementsHandler ()
		{
			if (cb_getBasicMeasurements == null)
				cb_getBasicMeasurements = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBasicMeasurements);
			return cb_getBasicMeasurements;
		}

		/// <summary>
		/// Called by Java to reach a managed override of BasicMeasurements; it finds the peer for
		/// the receiver and returns the override's wrapper as a new local reference.
		/// </summary>
		static IntPtr n_GetBasicMeasurements (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.BasicMeasurements);
		}

		/// <summary>
		/// Cached connector delegate for getDistocom.
		/// </summary>
		static Delegate cb_getDistocom;

		/// <summary>
		/// Reads the Distocom part of the packet as a YetiDistocomData wrapper, whose DataId and
		/// InSWDMode values can also be written back to that same Java object.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData Distocom {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getDistocom' and count(parameter)=0]"
			[Register ("getDistocom", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiDistocomData;", "GetGetDistocomHandler")]
			get {
				// JNI id for getDistocom: no parameters, and the return type names the nested
				// $YetiDistocomData class.
				const string __id = "getDistocom.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiDistocomData;";
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetDistocom.
		/// </summary>
		static Delegate GetGetDistocomHandler ()
		{
			if (cb_getDistocom == null)
				cb_getDistocom = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDistocom);
			return cb_getDistocom;
		}

		/// <summary>
		/// Java-to-managed callback for getDistocom; like the other object getters, it turns the
		/// override's wrapper back into a local reference for Java.
		/// </summary>
		static IntPtr n_GetDistocom (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Distocom);
		}

		/// <summary>
		/// Cached connector delegate for getDistocomReceivedMessage.
		/// </summary>
		static Delegate cb_getDistocomReceivedMessage;

		/// <summary>
		/// Returns the Distocom message as a .NET string. There is no peer lookup as with the
		/// object getters: the text is copied out of Java on each read.
		/// </summary>
		public unsafe virtual string DistocomReceivedMessage {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getDistocomReceivedMessage' and count(parameter)=0]"
			[Register ("getDistocomReceivedMessage", "()Ljava/lang/String;", "GetGetDistocomReceivedMessageHandler")]
			get {
				const string __id = "getDistocomReceivedMessage.()Ljava/lang/String;";
				// GetString copies the Java string's characters into a new .NET string and,
				// because of TransferLocalRef, deletes the local reference afterwards.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetDistocomReceivedMessage; its result is
		/// IntPtr because a Java string also crosses JNI as a reference.
		/// </summary>
		static Delegate GetGetDistocomReceivedMessageHandler ()
		{
			if (cb_getDistocomReceivedMessage == null)
				cb_getDistocomReceivedMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDistocomReceivedMessage);
			return cb_getDistocomReceivedMessage;
		}

		static IntPtr n_GetDistocomReceivedMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString builds a Java string from the override's result and returns it as a local
			// reference, which Java takes as the method's return value.
			return JNIEnv.NewString (__this.DistocomReceivedMessage);
		}

		/// <summary>
		/// Cached connector delegate for getMagnetometer.
		/// </summary>
		static Delegate cb_getMagnetometer;

		/// <summary>
		/// Reads the magnetometer part as a YetiMagnetometer wrapper, whose three axis values are
		/// floats.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer Magnetometer {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getMagnetometer' and count(parameter)=0]"
			[Register ("getMagnetometer", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiMagnetometer;", "GetGetMagnetometerHandler")]
			get {
				// JNI id for getMagnetometer; the return type names the nested $YetiMagnetometer
				// class.
				const string __id = "getMagnetometer.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiMagnetometer;";
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetMagnetometer.
		/// </summary>
		static Delegate GetGetMagnetometerHandler ()
		{
			if (cb_getMagnetometer == null)
				cb_getMagnetometer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMagnetometer);
			return cb_getMagnetometer;
		}

		/// <summary>
		/// Java-to-managed callback for getMagnetometer; returns the override's wrapper as a new
		/// local reference.
		/// </summary>
		static IntPtr n_GetMagnetometer (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Magnetometer);
		}

		/// <summary>
		/// Cached connector delegate for getP2P.
		/// </summary>
		static Delegate cb_getP2P;

		/// <summary>
		/// Reads the P2P part as a YetiP2P wrapper holding HzAngle, VeAngle, InclinationStatus and
		/// TimestampAndFlags.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P P2P {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getP2P' and count(parameter)=0]"
			[Register ("getP2P", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiP2P;", "GetGetP2PHandler")]
			get {
				// JNI id for getP2P; the return type names the nested $YetiP2P class.
				const string __id = "getP2P.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiP2P;";
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetP2P.
		/// </summary>
		static Delegate GetGetP2PHandler ()
		{
			if (cb_getP2P == null)
				cb_getP2P = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetP2P);
			return cb_getP2P;
		}

		/// <summary>
		/// Java-to-managed callback for getP2P; the receiver is looked up without taking ownership,
		/// as in the other callbacks.
		/// </summary>
		static IntPtr n_GetP2P (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.P2P);
		}

		/// <summary>
		/// Cached connector delegate for getQuaternion.
		/// </summary>
		static Delegate cb_getQuaternion;

		/// <summary>
		/// Reads the quaternion part as a YetiQuaternion wrapper with W, X, Y and Z as floats.
		/// </summary>
		public unsafe virtual global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion Quaternion {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='getQuaternion' and count(parameter)=0]"
			[Register ("getQuaternion", "()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiQuaternion;", "GetGetQuaternionHandler")]
			get {
				// JNI id for getQuaternion; the return type names the nested $YetiQuaternion
				// class.
				const string __id = "getQuaternion.()Lch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiQuaternion;";
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetQuaternion.
		/// </summary>
		static Delegate GetGetQuaternionHandler ()
		{
			if (cb_getQuaternion == null)
				cb_getQuaternion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQuaternion);
			return cb_getQuaternion;
		}

		/// <summary>
		/// Java-to-managed callback for getQuaternion; returns the override's wrapper as a new
		/// local reference.
		/// </summary>
		static IntPtr n_GetQuaternion (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Quaternion);
		}

		/// <summary>
		/// Cached connector delegate for setAccelerationAndRotation; the _arrayB suffix records the
		/// single byte[] parameter in the field name.
		/// </summary>
		static Delegate cb_setAccelerationAndRotation_arrayB;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setAccelerationAndRotation' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setAccelerationAndRotation", "([B)V", "GetSetAccelerationAndRotation_arrayBHandler")]
		public unsafe virtual void SetAccelerationAndRotation (byte[] p0)
		{
			// ([B)V is the JNI signature for one byte[] parameter and a void return.
			const string __id = "setAccelerationAndRotation.([B)V";

			// NewArray copies p0 into a new Java byte[] and returns it as a local reference; Java
			// works on that copy, not on the managed array itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// stackalloc puts the one-argument buffer on the stack, which is why the method is
				// marked unsafe; the buffer lives only until this method returns, which is long
				// enough for the synchronous call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Calls setAccelerationAndRotation with the array; there is no return value, so
				// the only effects are on the Java object and on the array's contents.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The copy-back and release run only for a non-null p0, and the finally block
				// makes them run even when the Java call throws.
				if (p0 != null) {
					// Copies the Java array back into p0, so bytes the Java method changed are
					// visible to the caller; for example, if Java sets element 0 to 5, p0[0] is 5
					// once this method returns.
					JNIEnv.CopyArray (native_p0, p0);
					// Releases the local array reference now rather than leaving it until the
					// current JNI frame ends.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_SetAccelerationAndRotation_arrayB; Action
		/// is used because the Java method returns void.
		/// </summary>
		static Delegate GetSetAccelerationAndRotation_arrayBHandler ()
		{
			if (cb_setAccelerationAndRotation_arrayB == null)
				cb_setAccelerationAndRotation_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAccelerationAndRotation_arrayB);
			return cb_setAccelerationAndRotation_arrayB;
		}

		/// <summary>
		/// Java-to-managed entry for setAccelerationAndRotation; native_p0 is the array Java passed
		/// as the argument.
		/// </summary>
		static void n_SetAccelerationAndRotation_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies Java's array into a new managed byte[] and leaves the reference with
			// the JNI frame (DoNotTransfer).
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// Runs the managed override on the copied array.
			__this.SetAccelerationAndRotation (p0);
			// Copies the managed array back to Java after the override, so changes it made to p0
			// reach the Java caller's array; skipped when Java passed null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		/// <summary>
		/// Cached connector delegate for setBasicMeasurements(byte[]).
		/// </summary>
		static Delegate cb_setBasicMeasurements_arrayB;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setBasicMeasurements' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setBasicMeasurements", "([B)V", "GetSetBasicMeasurements_arrayBHandler")]
		public unsafe virtual void SetBasicMeasurements (byte[] p0)
		{
			// JNI id for setBasicMeasurements taking one byte[] and returning void.
			const string __id = "setBasicMeasurements.([B)V";

			// Same array round trip as SetAccelerationAndRotation: copy p0 into Java, call, then
			// copy back and release in finally.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only a non-null p0 is synced back and released, whether or not the Java call
				// threw.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate GetSetBasicMeasurements_arrayBHandler ()
		{
			if (cb_setBasicMeasurements_arrayB == null)
				cb_setBasicMeasurements_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBasicMeasurements_arrayB);
			return cb_setBasicMeasurements_arrayB;
		}

		/// <summary>
		/// Java-to-managed entry for setBasicMeasurements; copies Java's array in, runs the
		/// override, then copies it back out.
		/// </summary>
		static void n_SetBasicMeasurements_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetBasicMeasurements (p0);
			// Pushes any bytes the override changed back into the Java array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		/// <summary>
		/// Cached connector delegate for setMagnetometer(byte[]).
		/// </summary>
		static Delegate cb_setMagnetometer_arrayB;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setMagnetometer' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setMagnetometer", "([B)V", "GetSetMagnetometer_arrayBHandler")]
		public unsafe virtual void SetMagnetometer (byte[] p0)
		{
			// JNI id for setMagnetometer taking one byte[] and returning void.
			const string __id = "setMagnetometer.([B)V";

			// Java receives a copy of p0; changes come back only through the copy in the finally
			// block.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies changes back to p0 and frees the local reference, only when p0 is not
				// null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate GetSetMagnetometer_arrayBHandler ()
		{
			if (cb_setMagnetometer_arrayB == null)
				cb_setMagnetometer_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMagnetometer_arrayB);
			return cb_setMagnetometer_arrayB;
		}

		/// <summary>
		/// Java-to-managed entry for setMagnetometer; the array is copied in and, after the
		/// override, copied back.
		/// </summary>
		static void n_SetMagnetometer_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMagnetometer (p0);
			// Syncs the override's changes to p0 back into the Java array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		/// <summary>
		/// Cached connector delegate for setP2P(byte[]).
		/// </summary>
		static Delegate cb_setP2P_arrayB;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setP2P' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setP2P", "([B)V", "GetSetP2P_arrayBHandler")]
		public unsafe virtual void SetP2P (byte[] p0)
		{
			// JNI id for setP2P taking one byte[] and returning void.
			const string __id = "setP2P.([B)V";

			// Converts p0 to a Java byte[] local reference for the single argument.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies changes back to p0 and frees the local reference, only when p0 is not
				// null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate GetSetP2P_arrayBHandler ()
		{
			if (cb_setP2P_arrayB == null)
				cb_setP2P_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetP2P_arrayB);
			return cb_setP2P_arrayB;
		}

		/// <summary>
		/// Java-to-managed entry for setP2P; the array is copied in and, after the override, copied
		/// back.
		/// </summary>
		static void n_SetP2P_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetP2P (p0);
			// Syncs the override's changes to p0 back into the Java array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		/// <summary>
		/// Cached connector delegate for setQuaternion(byte[]).
		/// </summary>
		static Delegate cb_setQuaternion_arrayB;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setQuaternion' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setQuaternion", "([B)V", "GetSetQuaternion_arrayBHandler")]
		public unsafe virtual void SetQuaternion (byte[] p0)
		{
			// JNI id for setQuaternion taking one byte[] and returning void.
			const string __id = "setQuaternion.([B)V";

			// Converts p0 to a Java byte[] local reference for the single argument.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies changes back to p0 and frees the local reference, only when p0 is not
				// null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate GetSetQuaternion_arrayBHandler ()
		{
			if (cb_setQuaternion_arrayB == null)
				cb_setQuaternion_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetQuaternion_arrayB);
			return cb_setQuaternion_arrayB;
		}

		/// <summary>
		/// Java-to-managed entry for setQuaternion; the array is copied in and, after the override,
		/// copied back.
		/// </summary>
		static void n_SetQuaternion_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetQuaternion (p0);
			// Syncs the override's changes to p0 back into the Java array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		/// <summary>
		/// Cached connector delegate for setYetiDistocomData; the suffix spells out the
		/// java.lang.String parameter type.
		/// </summary>
		static Delegate cb_setYetiDistocomData_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket']/method[@name='setYetiDistocomData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setYetiDistocomData", "(Ljava/lang/String;)V", "GetSetYetiDistocomData_Ljava_lang_String_Handler")]
		public unsafe virtual void SetYetiDistocomData (string p0)
		{
			// (Ljava/lang/String;)V is one String parameter and a void return.
			const string __id = "setYetiDistocomData.(Ljava/lang/String;)V";

			// NewString creates a Java string local reference holding p0's text.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Released unconditionally: a string cannot be changed in place, so unlike the
				// byte[] setters there is nothing to copy back.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_SetYetiDistocomData_Ljava_lang_String_.
		/// </summary>
		static Delegate GetSetYetiDistocomData_Ljava_lang_String_Handler ()
		{
			if (cb_setYetiDistocomData_Ljava_lang_String_ == null)
				cb_setYetiDistocomData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetYetiDistocomData_Ljava_lang_String_);
			return cb_setYetiDistocomData_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for setYetiDistocomData; the Java string arrives as a reference in
		/// native_p0.
		/// </summary>
		static void n_SetYetiDistocomData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a .NET string; DoNotTransfer leaves the
			// reference with the JNI frame.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetYetiDistocomData (p0);
		}

		/// <summary>
		/// The new member hides the base packet's members. Lookups in this class then resolve
		/// against ch/alrinor/sdk/commands/ReceivedYetiDataPacket rather than the parent Java
		/// class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket", typeof (ReceivedYetiDataPacket));

		/// <summary>
		/// Class handle of the packet's Java class, taken from the reference _members holds;
		/// callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets Java.Lang.Object code that works through JniPeerMembers use this class's table
		/// instead of the parent's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class that, together with ThresholdType, decides whether a call on this object goes
		/// virtually or non-virtually, depending on whether the runtime type is a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered in _members, compared with the object's runtime type for that
		/// virtual or non-virtual choice.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java packet object; GetObject uses this constructor when such an
		/// object reaches managed code without a peer, and transfer says whether the wrapper takes
		/// over the passed reference.
		/// </summary>
		protected ReceivedYetiDataPacket (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiAccelerationAndRotation. DoNotGenerateAcw tells
		/// the build not to emit a Java class for this type, because the Java class it binds
		/// already exists.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiAccelerationAndRotation", DoNotGenerateAcw=true)]
		public class YetiAccelerationAndRotation : global::Java.Lang.Object {


			/// <summary>
			/// Cached connector delegate for getAccSensitivity.
			/// </summary>
			static Delegate cb_getAccSensitivity;

			/// <summary>
			/// Acceleration sensitivity as a short, read from Java on each access.
			/// </summary>
			public unsafe virtual short AccSensitivity {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getAccSensitivity' and count(parameter)=0]"
				[Register ("getAccSensitivity", "()S", "GetGetAccSensitivityHandler")]
				get {
					// ()S means no parameters and a short result, which InvokeVirtualInt16Method
					// returns directly with no reference to release.
					const string __id = "getAccSensitivity.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetAccSensitivity; its short result
			/// matches the JNI jshort return.
			/// </summary>
			static Delegate GetGetAccSensitivityHandler ()
			{
				if (cb_getAccSensitivity == null)
					cb_getAccSensitivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetAccSensitivity);
				return cb_getAccSensitivity;
			}

			/// <summary>
			/// Java-to-managed callback that returns an override's AccSensitivity value unchanged,
			/// since a primitive needs no conversion.
			/// </summary>
			static short n_GetAccSensitivity (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.AccSensitivity;
			}

			static Delegate cb_getAcceleration_X;

			/// <summary>
			/// Acceleration on the X axis as a short, read from Java on each access.
			/// </summary>
			public unsafe virtual short Acceleration_X {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getAcceleration_X' and count(parameter)=0]"
				[Register ("getAcceleration_X", "()S", "GetGetAcceleration_XHandler")]
				get {
					const string __id = "getAcceleration_X.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetAcceleration_X.
			/// </summary>
			static Delegate GetGetAcceleration_XHandler ()
			{
				if (cb_getAcceleration_X == null)
					cb_getAcceleration_X = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetAcceleration_X);
				return cb_getAcceleration_X;
			}

			static short n_GetAcceleration_X (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Acceleration_X;
			}

			static Delegate cb_getAcceleration_Y;

			/// <summary>
			/// Acceleration on the Y axis as a short, read from Java on each access.
			/// </summary>
			public unsafe virtual short Acceleration_Y {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getAcceleration_Y' and count(parameter)=0]"
				[Register ("getAcceleration_Y", "()S", "GetGetAcceleration_YHandler")]
				get {
					const string __id = "getAcceleration_Y.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetAcceleration_Y.
			/// </summary>
			static Delegate GetGetAcceleration_YHandler ()
			{
				if (cb_getAcceleration_Y == null)
					cb_getAcceleration_Y = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetAcceleration_Y);
				return cb_getAcceleration_Y;
			}

			static short n_GetAcceleration_Y (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Acceleration_Y;
			}

			static Delegate cb_getAcceleration_Z;

			/// <summary>
			/// Acceleration on the Z axis as a short, read from Java on each access.
			/// </summary>
			public unsafe virtual short Acceleration_Z {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getAcceleration_Z' and count(parameter)=0]"
				[Register ("getAcceleration_Z", "()S", "GetGetAcceleration_ZHandler")]
				get {
					const string __id = "getAcceleration_Z.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetAcceleration_Z.
			/// </summary>
			static Delegate GetGetAcceleration_ZHandler ()
			{
				if (cb_getAcceleration_Z == null)
					cb_getAcceleration_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetAcceleration_Z);
				return cb_getAcceleration_Z;
			}

			static short n_GetAcceleration_Z (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Acceleration_Z;
			}

			static Delegate cb_getRotationSensitivity;

			/// <summary>
			/// Rotation sensitivity; unlike AccSensitivity it is a float.
			/// </summary>
			public unsafe virtual float RotationSensitivity {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getRotationSensitivity' and count(parameter)=0]"
				[Register ("getRotationSensitivity", "()F", "GetGetRotationSensitivityHandler")]
				get {
					// ()F means no parameters and a float result, read with
					// InvokeVirtualSingleMethod.
					const string __id = "getRotationSensitivity.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetRotationSensitivity, typed with a
			/// float result.
			/// </summary>
			static Delegate GetGetRotationSensitivityHandler ()
			{
				if (cb_getRotationSensitivity == null)
					cb_getRotationSensitivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetRotationSensitivity);
				return cb_getRotationSensitivity;
			}

			static float n_GetRotationSensitivity (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RotationSensitivity;
			}

			static Delegate cb_getRotation_X;

			/// <summary>
			/// Rotation about the X axis as a short.
			/// </summary>
			public unsafe virtual short Rotation_X {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getRotation_X' and count(parameter)=0]"
				[Register ("getRotation_X", "()S", "GetGetRotation_XHandler")]
				get {
					const string __id = "getRotation_X.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetRotation_XHandler ()
			{
				if (cb_getRotation_X == null)
					cb_getRotation_X = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetRotation_X);
				return cb_getRotation_X;
			}

			static short n_GetRotation_X (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Rotation_X;
			}

			static Delegate cb_getRotation_Y;

			/// <summary>
			/// Rotation about the Y axis as a short.
			/// </summary>
			public unsafe virtual short Rotation_Y {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getRotation_Y' and count(parameter)=0]"
				[Register ("getRotation_Y", "()S", "GetGetRotation_YHandler")]
				get {
					const string __id = "getRotation_Y.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetRotation_YHandler ()
			{
				if (cb_getRotation_Y == null)
					cb_getRotation_Y = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetRotation_Y);
				return cb_getRotation_Y;
			}

			static short n_GetRotation_Y (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Rotation_Y;
			}

			static Delegate cb_getRotation_Z;

			/// <summary>
			/// Rotation about the Z axis as a short.
			/// </summary>
			public unsafe virtual short Rotation_Z {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getRotation_Z' and count(parameter)=0]"
				[Register ("getRotation_Z", "()S", "GetGetRotation_ZHandler")]
				get {
					const string __id = "getRotation_Z.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetRotation_ZHandler ()
			{
				if (cb_getRotation_Z == null)
					cb_getRotation_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetRotation_Z);
				return cb_getRotation_Z;
			}

			static short n_GetRotation_Z (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Rotation_Z;
			}

			static Delegate cb_getTimestampAndFlags;

			/// <summary>
			/// One short that Java returns for both timestamp and flags; this wrapper passes it on
			/// as is and does not split it.
			/// </summary>
			public unsafe virtual short TimestampAndFlags {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/method[@name='getTimestampAndFlags' and count(parameter)=0]"
				[Register ("getTimestampAndFlags", "()S", "GetGetTimestampAndFlagsHandler")]
				get {
					const string __id = "getTimestampAndFlags.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetTimestampAndFlagsHandler ()
			{
				if (cb_getTimestampAndFlags == null)
					cb_getTimestampAndFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetTimestampAndFlags);
				return cb_getTimestampAndFlags;
			}

			static short n_GetTimestampAndFlags (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiAccelerationAndRotation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimestampAndFlags;
			}

			/// <summary>
			/// This class's own peer table. Without it, _members inside this nested class would
			/// resolve to the enclosing packet's table and look the methods up on the wrong Java
			/// class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiAccelerationAndRotation", typeof (YetiAccelerationAndRotation));

			/// <summary>
			/// Handle of the nested Java class from this type's own table, not the enclosing
			/// packet's.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes base members that go through JniPeerMembers use this nested class's table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class used for the virtual or non-virtual call choice on this wrapper.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java instance; GetObject uses it when the packet getters return an
			/// object with no managed peer yet.
			/// </summary>
			protected YetiAccelerationAndRotation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation']/constructor[@name='ReceivedYetiDataPacket.YetiAccelerationAndRotation' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='byte[]']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V", "")]
			public unsafe YetiAccelerationAndRotation (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A Java inner class takes its enclosing instance as a hidden first constructor
				// argument, so the signature is built from the enclosing type's JNI name. For this
				// class it comes out as "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V",
				// the same string the Register attribute above carries.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Handle is non-zero here only when a Java instance is already bound to this peer;
				// in that case no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java byte[] for the second constructor argument.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The enclosing packet's Java reference fills the hidden outer-instance slot;
					// a null __self is sent as a null reference rather than rejected here.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// StartCreateInstance allocates the Java object for this object's runtime type
					// without running its constructor yet.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Binds the new reference to this peer before the Java constructor runs, so a
					// callback from that constructor into managed code finds this instance;
					// TransferLocalRef lets the peer take over the local reference.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the outer packet and the array.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// As in the set methods, array changes are copied back and the local reference
					// released only for a non-null p0.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiBasicMeasurements; no Java class is emitted for
		/// it.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiBasicMeasurements", DoNotGenerateAcw=true)]
		public class YetiBasicMeasurements : global::Java.Lang.Object {


			static Delegate cb_getDirection;

			/// <summary>
			/// Direction value as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float Direction {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getDirection' and count(parameter)=0]"
				[Register ("getDirection", "()F", "GetGetDirectionHandler")]
				get {
					// ()F: no parameters and a float result.
					const string __id = "getDirection.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetDirection.
			/// </summary>
			static Delegate GetGetDirectionHandler ()
			{
				if (cb_getDirection == null)
					cb_getDirection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDirection);
				return cb_getDirection;
			}

			static float n_GetDirection (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Direction;
			}

			static Delegate cb_getDirectionUnit;

			/// <summary>
			/// Unit code for Direction as a short; this wrapper returns the code as Java gives it.
			/// </summary>
			public unsafe virtual short DirectionUnit {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getDirectionUnit' and count(parameter)=0]"
				[Register ("getDirectionUnit", "()S", "GetGetDirectionUnitHandler")]
				get {
					const string __id = "getDirectionUnit.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetDirectionUnit.
			/// </summary>
			static Delegate GetGetDirectionUnitHandler ()
			{
				if (cb_getDirectionUnit == null)
					cb_getDirectionUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDirectionUnit);
				return cb_getDirectionUnit;
			}

			static short n_GetDirectionUnit (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.DirectionUnit;
			}

			static Delegate cb_getDistance;

			/// <summary>
			/// Distance value as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float Distance {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getDistance' and count(parameter)=0]"
				[Register ("getDistance", "()F", "GetGetDistanceHandler")]
				get {
					const string __id = "getDistance.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetDistance.
			/// </summary>
			static Delegate GetGetDistanceHandler ()
			{
				if (cb_getDistance == null)
					cb_getDistance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDistance);
				return cb_getDistance;
			}

			static float n_GetDistance (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Distance;
			}

			static Delegate cb_getDistanceUnit;

			/// <summary>
			/// Unit code for Distance as a short, returned as Java gives it.
			/// </summary>
			public unsafe virtual short DistanceUnit {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getDistanceUnit' and count(parameter)=0]"
				[Register ("getDistanceUnit", "()S", "GetGetDistanceUnitHandler")]
				get {
					const string __id = "getDistanceUnit.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetDistanceUnit.
			/// </summary>
			static Delegate GetGetDistanceUnitHandler ()
			{
				if (cb_getDistanceUnit == null)
					cb_getDistanceUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDistanceUnit);
				return cb_getDistanceUnit;
			}

			static short n_GetDistanceUnit (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.DistanceUnit;
			}

			static Delegate cb_getInclination;

			/// <summary>
			/// Inclination value as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float Inclination {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getInclination' and count(parameter)=0]"
				[Register ("getInclination", "()F", "GetGetInclinationHandler")]
				get {
					const string __id = "getInclination.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetInclination.
			/// </summary>
			static Delegate GetGetInclinationHandler ()
			{
				if (cb_getInclination == null)
					cb_getInclination = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetInclination);
				return cb_getInclination;
			}

			static float n_GetInclination (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Inclination;
			}

			static Delegate cb_getInclinationUnit;

			/// <summary>
			/// Unit code for Inclination as a short, returned as Java gives it.
			/// </summary>
			public unsafe virtual short InclinationUnit {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getInclinationUnit' and count(parameter)=0]"
				[Register ("getInclinationUnit", "()S", "GetGetInclinationUnitHandler")]
				get {
					const string __id = "getInclinationUnit.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetInclinationUnit.
			/// </summary>
			static Delegate GetGetInclinationUnitHandler ()
			{
				if (cb_getInclinationUnit == null)
					cb_getInclinationUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetInclinationUnit);
				return cb_getInclinationUnit;
			}

			static short n_GetInclinationUnit (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.InclinationUnit;
			}

			static Delegate cb_getTimestampAndFlags;

			/// <summary>
			/// Timestamp and flags short for this record, returned unchanged.
			/// </summary>
			public unsafe virtual short TimestampAndFlags {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/method[@name='getTimestampAndFlags' and count(parameter)=0]"
				[Register ("getTimestampAndFlags", "()S", "GetGetTimestampAndFlagsHandler")]
				get {
					const string __id = "getTimestampAndFlags.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetTimestampAndFlagsHandler ()
			{
				if (cb_getTimestampAndFlags == null)
					cb_getTimestampAndFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetTimestampAndFlags);
				return cb_getTimestampAndFlags;
			}

			static short n_GetTimestampAndFlags (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiBasicMeasurements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimestampAndFlags;
			}

			/// <summary>
			/// Peer table for $YetiBasicMeasurements, so member lookups here do not fall through to
			/// the enclosing packet's table.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiBasicMeasurements", typeof (YetiBasicMeasurements));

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
			/// Wraps an existing Java instance of this nested class.
			/// </summary>
			protected YetiBasicMeasurements (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiBasicMeasurements']/constructor[@name='ReceivedYetiDataPacket.YetiBasicMeasurements' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='byte[]']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V", "")]
			public unsafe YetiBasicMeasurements (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// GetType().DeclaringType is the packet class here too, so the string matches this
				// constructor's Register signature,
				// "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java byte[] for the second constructor argument.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Outer-instance argument: the packet's handle, or a null reference when
					// __self is null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// Allocates the Java object for the runtime type, binds it to this peer, then
					// runs the Java constructor, in that order.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies array changes back and frees the local reference only for a non-null
					// p0.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiDistocomData, constructed from a packet and a
		/// string rather than a byte array.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiDistocomData", DoNotGenerateAcw=true)]
		public class YetiDistocomData : global::Java.Lang.Object {

			/// <summary>
			/// Binds the Java instance field dataId directly rather than getter and setter methods,
			/// so the property is not virtual and has no connector; a managed subclass cannot
			/// intercept Java's own use of the field.
			/// </summary>
			[global::Android.Runtime.Register ("dataId")]
			public string DataId {
				get {
					// GetObjectValue reads the field by its "name.signature" key; GetString copies
					// the text and frees the local reference.
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("dataId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates a Java string local reference from value before it is stored in the
					// field.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						// Stores the reference in dataId; the field then refers to the Java string
						// independently of this local reference.
						_members.InstanceFields.SetValue ("dataId.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						// Freed in finally, so the local reference is released even if setting the
						// field fails.
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Connector delegate for the InSWDMode getter; the setter has its own in the next
			/// field.
			/// </summary>
			static Delegate cb_getInSWDMode;
			static Delegate cb_setInSWDMode_I;

			/// <summary>
			/// Int value read and written through Java's getInSWDMode and setInSWDMode methods;
			/// both accessors are virtual and can be overridden from managed code.
			/// </summary>
			public unsafe virtual int InSWDMode {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiDistocomData']/method[@name='getInSWDMode' and count(parameter)=0]"
				[Register ("getInSWDMode", "()I", "GetGetInSWDModeHandler")]
				get {
					// ()I: no parameters and an int result.
					const string __id = "getInSWDMode.()I";
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiDistocomData']/method[@name='setInSWDMode' and count(parameter)=1 and parameter[1][@type='int']]"
				[Register ("setInSWDMode", "(I)V", "GetSetInSWDMode_IHandler")]
				set {
					// (I)V: one int parameter and no result.
					const string __id = "setInSWDMode.(I)V";
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// An int is passed by value in the argument buffer, so no local reference is
					// created or released.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetInSWDMode.
			/// </summary>
			static Delegate GetGetInSWDModeHandler ()
			{
				if (cb_getInSWDMode == null)
					cb_getInSWDMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetInSWDMode);
				return cb_getInSWDMode;
			}

			static int n_GetInSWDMode (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.InSWDMode;
			}

			/// <summary>
			/// Lazily creates and caches the setter delegate; an Action with an int parameter
			/// matches a void method taking a jint.
			/// </summary>
			static Delegate GetSetInSWDMode_IHandler ()
			{
				if (cb_setInSWDMode_I == null)
					cb_setInSWDMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetInSWDMode_I);
				return cb_setInSWDMode_I;
			}

			/// <summary>
			/// Java-to-managed entry for setInSWDMode; the int arrives as a plain value.
			/// </summary>
			static void n_SetInSWDMode_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Applies Java's argument through the managed property, so an override of the
				// setter receives it.
				__this.InSWDMode = p0;
			}

			/// <summary>
			/// Cached connector delegate for getRawString.
			/// </summary>
			static Delegate cb_getRawString;

			/// <summary>
			/// The raw Distocom text as a .NET string, copied from Java on each read.
			/// </summary>
			public unsafe virtual string RawString {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiDistocomData']/method[@name='getRawString' and count(parameter)=0]"
				[Register ("getRawString", "()Ljava/lang/String;", "GetGetRawStringHandler")]
				get {
					const string __id = "getRawString.()Ljava/lang/String;";
					// GetString copies the text and frees the returned local reference.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetRawString.
			/// </summary>
			static Delegate GetGetRawStringHandler ()
			{
				if (cb_getRawString == null)
					cb_getRawString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRawString);
				return cb_getRawString;
			}

			static IntPtr n_GetRawString (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiDistocomData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the override's string to a new Java string local reference for the
				// return value.
				return JNIEnv.NewString (__this.RawString);
			}

			/// <summary>
			/// Peer table for $YetiDistocomData, so member and field lookups here do not fall
			/// through to the enclosing packet's table.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiDistocomData", typeof (YetiDistocomData));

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
			/// Wraps an existing Java instance, as when Distocom returns one with no managed peer.
			/// </summary>
			protected YetiDistocomData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiDistocomData']/constructor[@name='ReceivedYetiDataPacket.YetiDistocomData' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='java.lang.String']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;Ljava/lang/String;)V", "")]
			public unsafe YetiDistocomData (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The same hidden outer-instance rule applies here, but the second parameter is a
				// java.lang.String. The result is
				// "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;Ljava/lang/String;)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/lang/String;)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java string local reference for the second constructor
				// argument.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Outer-instance argument: the packet's handle, or a null reference when
					// __self is null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// Allocates the Java object for the runtime type before its constructor runs.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Binds the reference to this peer first, so callbacks from the Java
					// constructor find it.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the packet and the string.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Released unconditionally; a string argument has nothing to copy back.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiMagnetometer; no Java class is emitted for it.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiMagnetometer", DoNotGenerateAcw=true)]
		public class YetiMagnetometer : global::Java.Lang.Object {


			static Delegate cb_getMagnetometer_X;

			/// <summary>
			/// Magnetometer X value as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float Magnetometer_X {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiMagnetometer']/method[@name='getMagnetometer_X' and count(parameter)=0]"
				[Register ("getMagnetometer_X", "()F", "GetGetMagnetometer_XHandler")]
				get {
					const string __id = "getMagnetometer_X.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetMagnetometer_X.
			/// </summary>
			static Delegate GetGetMagnetometer_XHandler ()
			{
				if (cb_getMagnetometer_X == null)
					cb_getMagnetometer_X = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetMagnetometer_X);
				return cb_getMagnetometer_X;
			}

			static float n_GetMagnetometer_X (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Magnetometer_X;
			}

			static Delegate cb_getMagnetometer_Y;

			/// <summary>
			/// Magnetometer Y value as a float.
			/// </summary>
			public unsafe virtual float Magnetometer_Y {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiMagnetometer']/method[@name='getMagnetometer_Y' and count(parameter)=0]"
				[Register ("getMagnetometer_Y", "()F", "GetGetMagnetometer_YHandler")]
				get {
					const string __id = "getMagnetometer_Y.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			static Delegate GetGetMagnetometer_YHandler ()
			{
				if (cb_getMagnetometer_Y == null)
					cb_getMagnetometer_Y = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetMagnetometer_Y);
				return cb_getMagnetometer_Y;
			}

			static float n_GetMagnetometer_Y (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Magnetometer_Y;
			}

			static Delegate cb_getMagnetometer_Z;

			/// <summary>
			/// Magnetometer Z value as a float.
			/// </summary>
			public unsafe virtual float Magnetometer_Z {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiMagnetometer']/method[@name='getMagnetometer_Z' and count(parameter)=0]"
				[Register ("getMagnetometer_Z", "()F", "GetGetMagnetometer_ZHandler")]
				get {
					const string __id = "getMagnetometer_Z.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			static Delegate GetGetMagnetometer_ZHandler ()
			{
				if (cb_getMagnetometer_Z == null)
					cb_getMagnetometer_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetMagnetometer_Z);
				return cb_getMagnetometer_Z;
			}

			static float n_GetMagnetometer_Z (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Magnetometer_Z;
			}

			static Delegate cb_getTimestampAndFlags;

			/// <summary>
			/// Timestamp and flags short for the magnetometer record, returned unchanged.
			/// </summary>
			public unsafe virtual short TimestampAndFlags {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiMagnetometer']/method[@name='getTimestampAndFlags' and count(parameter)=0]"
				[Register ("getTimestampAndFlags", "()S", "GetGetTimestampAndFlagsHandler")]
				get {
					const string __id = "getTimestampAndFlags.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetTimestampAndFlagsHandler ()
			{
				if (cb_getTimestampAndFlags == null)
					cb_getTimestampAndFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetTimestampAndFlags);
				return cb_getTimestampAndFlags;
			}

			static short n_GetTimestampAndFlags (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiMagnetometer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimestampAndFlags;
			}

			/// <summary>
			/// Peer table for $YetiMagnetometer, so lookups here resolve to this nested Java class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiMagnetometer", typeof (YetiMagnetometer));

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
			/// Wraps an existing Java instance of this nested class.
			/// </summary>
			protected YetiMagnetometer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiMagnetometer']/constructor[@name='ReceivedYetiDataPacket.YetiMagnetometer' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='byte[]']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V", "")]
			public unsafe YetiMagnetometer (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same signature as the other byte[] wrappers' constructors, because the declaring
				// type is again the packet class.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java byte[] for the second constructor argument.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Outer-instance argument: the packet's handle, or a null reference when
					// __self is null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// Allocate, bind to this peer, then construct; binding first lets constructor
					// callbacks find the peer.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies array changes back and frees the local reference only for a non-null
					// p0.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiP2P; no Java class is emitted for it.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiP2P", DoNotGenerateAcw=true)]
		public class YetiP2P : global::Java.Lang.Object {


			static Delegate cb_getHzAngle;

			/// <summary>
			/// HzAngle as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float HzAngle {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiP2P']/method[@name='getHzAngle' and count(parameter)=0]"
				[Register ("getHzAngle", "()F", "GetGetHzAngleHandler")]
				get {
					const string __id = "getHzAngle.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetHzAngle.
			/// </summary>
			static Delegate GetGetHzAngleHandler ()
			{
				if (cb_getHzAngle == null)
					cb_getHzAngle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetHzAngle);
				return cb_getHzAngle;
			}

			static float n_GetHzAngle (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.HzAngle;
			}

			static Delegate cb_getInclinationStatus;

			/// <summary>
			/// InclinationStatus as a short, returned as Java gives it.
			/// </summary>
			public unsafe virtual short InclinationStatus {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiP2P']/method[@name='getInclinationStatus' and count(parameter)=0]"
				[Register ("getInclinationStatus", "()S", "GetGetInclinationStatusHandler")]
				get {
					const string __id = "getInclinationStatus.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetInclinationStatus.
			/// </summary>
			static Delegate GetGetInclinationStatusHandler ()
			{
				if (cb_getInclinationStatus == null)
					cb_getInclinationStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetInclinationStatus);
				return cb_getInclinationStatus;
			}

			static short n_GetInclinationStatus (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.InclinationStatus;
			}

			static Delegate cb_getTimestampAndFlags;

			/// <summary>
			/// Timestamp and flags short for the P2P record, returned unchanged.
			/// </summary>
			public unsafe virtual short TimestampAndFlags {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiP2P']/method[@name='getTimestampAndFlags' and count(parameter)=0]"
				[Register ("getTimestampAndFlags", "()S", "GetGetTimestampAndFlagsHandler")]
				get {
					const string __id = "getTimestampAndFlags.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetTimestampAndFlagsHandler ()
			{
				if (cb_getTimestampAndFlags == null)
					cb_getTimestampAndFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetTimestampAndFlags);
				return cb_getTimestampAndFlags;
			}

			static short n_GetTimestampAndFlags (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimestampAndFlags;
			}

			static Delegate cb_getVeAngle;

			/// <summary>
			/// VeAngle as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float VeAngle {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiP2P']/method[@name='getVeAngle' and count(parameter)=0]"
				[Register ("getVeAngle", "()F", "GetGetVeAngleHandler")]
				get {
					const string __id = "getVeAngle.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetVeAngle.
			/// </summary>
			static Delegate GetGetVeAngleHandler ()
			{
				if (cb_getVeAngle == null)
					cb_getVeAngle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetVeAngle);
				return cb_getVeAngle;
			}

			static float n_GetVeAngle (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiP2P> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.VeAngle;
			}

			/// <summary>
			/// Peer table for $YetiP2P, so lookups here resolve to this nested Java class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiP2P", typeof (YetiP2P));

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
			/// Wraps an existing Java instance of this nested class.
			/// </summary>
			protected YetiP2P (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiP2P']/constructor[@name='ReceivedYetiDataPacket.YetiP2P' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='byte[]']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V", "")]
			public unsafe YetiP2P (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the same byte[] constructor signature, with the packet class as the outer
				// instance type.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java byte[] for the second constructor argument.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Outer-instance argument: the packet's handle, or a null reference when
					// __self is null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// Allocate, bind to this peer, then construct; binding first lets constructor
					// callbacks find the peer.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies array changes back and frees the local reference only for a non-null
					// p0.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Wrapper for the nested Java class $YetiQuaternion; no Java class is emitted for it.
		/// </summary>
		[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiQuaternion", DoNotGenerateAcw=true)]
		public class YetiQuaternion : global::Java.Lang.Object {


			static Delegate cb_getQuaternion_W;

			/// <summary>
			/// Quaternion W component as a float, read from Java on each access.
			/// </summary>
			public unsafe virtual float Quaternion_W {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/method[@name='getQuaternion_W' and count(parameter)=0]"
				[Register ("getQuaternion_W", "()F", "GetGetQuaternion_WHandler")]
				get {
					const string __id = "getQuaternion_W.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Lazily creates and caches the delegate for n_GetQuaternion_W.
			/// </summary>
			static Delegate GetGetQuaternion_WHandler ()
			{
				if (cb_getQuaternion_W == null)
					cb_getQuaternion_W = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetQuaternion_W);
				return cb_getQuaternion_W;
			}

			static float n_GetQuaternion_W (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Quaternion_W;
			}

			static Delegate cb_getQuaternion_X;

			/// <summary>
			/// Quaternion X component as a float.
			/// </summary>
			public unsafe virtual float Quaternion_X {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/method[@name='getQuaternion_X' and count(parameter)=0]"
				[Register ("getQuaternion_X", "()F", "GetGetQuaternion_XHandler")]
				get {
					const string __id = "getQuaternion_X.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			static Delegate GetGetQuaternion_XHandler ()
			{
				if (cb_getQuaternion_X == null)
					cb_getQuaternion_X = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetQuaternion_X);
				return cb_getQuaternion_X;
			}

			static float n_GetQuaternion_X (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Quaternion_X;
			}

			static Delegate cb_getQuaternion_Y;

			/// <summary>
			/// Quaternion Y component as a float.
			/// </summary>
			public unsafe virtual float Quaternion_Y {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/method[@name='getQuaternion_Y' and count(parameter)=0]"
				[Register ("getQuaternion_Y", "()F", "GetGetQuaternion_YHandler")]
				get {
					const string __id = "getQuaternion_Y.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			static Delegate GetGetQuaternion_YHandler ()
			{
				if (cb_getQuaternion_Y == null)
					cb_getQuaternion_Y = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetQuaternion_Y);
				return cb_getQuaternion_Y;
			}

			static float n_GetQuaternion_Y (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Quaternion_Y;
			}

			static Delegate cb_getQuaternion_Z;

			/// <summary>
			/// Quaternion Z component as a float.
			/// </summary>
			public unsafe virtual float Quaternion_Z {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/method[@name='getQuaternion_Z' and count(parameter)=0]"
				[Register ("getQuaternion_Z", "()F", "GetGetQuaternion_ZHandler")]
				get {
					const string __id = "getQuaternion_Z.()F";
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				}
			}

			static Delegate GetGetQuaternion_ZHandler ()
			{
				if (cb_getQuaternion_Z == null)
					cb_getQuaternion_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetQuaternion_Z);
				return cb_getQuaternion_Z;
			}

			static float n_GetQuaternion_Z (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Quaternion_Z;
			}

			static Delegate cb_getTimestampAndFlags;

			/// <summary>
			/// Timestamp and flags short for the quaternion record, returned unchanged.
			/// </summary>
			public unsafe virtual short TimestampAndFlags {
				// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/method[@name='getTimestampAndFlags' and count(parameter)=0]"
				[Register ("getTimestampAndFlags", "()S", "GetGetTimestampAndFlagsHandler")]
				get {
					const string __id = "getTimestampAndFlags.()S";
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				}
			}

			static Delegate GetGetTimestampAndFlagsHandler ()
			{
				if (cb_getTimestampAndFlags == null)
					cb_getTimestampAndFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetTimestampAndFlags);
				return cb_getTimestampAndFlags;
			}

			static short n_GetTimestampAndFlags (IntPtr jnienv, IntPtr native__this)
			{
				global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedYetiDataPacket.YetiQuaternion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimestampAndFlags;
			}

			/// <summary>
			/// Peer table for $YetiQuaternion, so lookups here resolve to this nested Java class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiQuaternion", typeof (YetiQuaternion));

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
			/// Wraps an existing Java instance of this nested class.
			/// </summary>
			protected YetiQuaternion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedYetiDataPacket.YetiQuaternion']/constructor[@name='ReceivedYetiDataPacket.YetiQuaternion' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedYetiDataPacket'] and parameter[2][@type='byte[]']]"
			[Register (".ctor", "(Lch/alrinor/sdk/commands/ReceivedYetiDataPacket;[B)V", "")]
			public unsafe YetiQuaternion (global::Alrinor.Disto.Commands.ReceivedYetiDataPacket __self, byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the same byte[] constructor signature, with the packet class as the outer
				// instance type.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Converts p0 to a Java byte[] for the second constructor argument.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Outer-instance argument: the packet's handle, or a null reference when
					// __self is null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_p0);
					// Allocate, bind to this peer, then construct; binding first lets constructor
					// callbacks find the peer.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies array changes back and frees the local reference only for a non-null
					// p0.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

	}
}
