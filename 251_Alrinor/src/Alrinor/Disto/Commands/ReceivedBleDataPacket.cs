/*
 * Exposes the Java class ch/alrinor/sdk/commands/ReceivedBleDataPacket to managed code as a
 * subclass of ReceivedDataPacket. It offers read-only properties for battery, direction, distance,
 * inclination, device strings and a response code. Each getter calls the matching Java getter
 * through the shared _members table, keyed by "name.signature" strings, and converts the result:
 * Java strings become managed strings, while float and short values pass through unchanged. Each
 * property also has a static Get...Handler and n_... pair named in its Register attribute. When a
 * managed subclass overrides a property, Java reaches that override through its n_ method. Apart
 * from _members, the only state kept is the cached callback delegates.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands
{
	/// <summary>
	/// The Register name must be the exact JNI name of the Java class; DoNotGenerateAcw=true means
	/// no Java wrapper class is produced for this managed type, because the Java class already
	/// exists.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedBleDataPacket", DoNotGenerateAcw=true)]
	public class ReceivedBleDataPacket : global::Alrinor.Disto.Commands.ReceivedDataPacket
	{
		/// <summary>
		/// JNI handle of the Java class, looked up through _members; `new` hides
		/// ReceivedDataPacket.class_ref, which names the parent class instead.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this class's member table, so the InvokeVirtual calls
		/// below look up methods on ReceivedBleDataPacket rather than on the parent class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this class's JNI handle and managed type to the
		/// base object; both are read from _members, so they stay consistent with JniPeerMembers.
		/// </summary>
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One table per type, shared by every instance; it resolves and caches JNI method IDs by
		/// the "name.signature" keys used in the getters, so a mistyped key shows up only when that
		/// getter first runs.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedBleDataPacket", typeof (ReceivedBleDataPacket));

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference. With no public constructor, managed code gets instances from Java
		/// calls or from a subclass calling this one.
		/// </summary>
		protected ReceivedBleDataPacket (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the callback delegate for getBatteryLevel once it is built; every cb_ field in
		/// this class plays the same role for its own getter.
		/// </summary>
		static Delegate cb_getBatteryLevel;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of BatteryLevel's Register attribute; the runtime asks it
		/// for the delegate when a managed subclass that overrides BatteryLevel is registered with
		/// Java, and the null check builds the delegate only on the first request.
		/// </summary>
		static Delegate GetGetBatteryLevelHandler ()
		{
			if (cb_getBatteryLevel == null)
				cb_getBatteryLevel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBatteryLevel);
			return cb_getBatteryLevel;
		}

		/// <summary>
		/// Runs when Java calls getBatteryLevel on an object backed by a managed subclass:
		/// GetObject finds the managed peer for native__this without taking over the caller's
		/// reference, the BatteryLevel property (and so any override) supplies the value, and
		/// NewString turns it into a Java string handed back to Java, with null becoming a null
		/// reference.
		/// </summary>
		static IntPtr n_GetBatteryLevel (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BatteryLevel);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so a managed subclass can return its own value, which Java then receives through
		/// n_GetBatteryLevel.
		/// </summary>
		public virtual unsafe string BatteryLevel {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getBatteryLevel' and count(parameter)=0]"
			[Register ("getBatteryLevel", "()Ljava/lang/String;", "GetGetBatteryLevelHandler")]
			get {
				// The key must be the Java name, a dot and the JNI signature from the Register
				// attribute. GetString copies the returned Java string and, with TransferLocalRef,
				// frees the local reference, so repeated reads do not pile up references; a null
				// from Java comes back as null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBatteryLevel.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getBatteryPowerState;
#pragma warning disable 0169
		static Delegate GetGetBatteryPowerStateHandler ()
		{
			if (cb_getBatteryPowerState == null)
				cb_getBatteryPowerState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBatteryPowerState);
			return cb_getBatteryPowerState;
		}

		/// <summary>
		/// Mirrors n_GetBatteryLevel for BatteryPowerState; because Java expects a Java string, the
		/// managed value is copied into the JVM with NewString rather than passed as a pointer to
		/// managed memory.
		/// </summary>
		static IntPtr n_GetBatteryPowerState (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BatteryPowerState);
		}
#pragma warning restore 0169

		public virtual unsafe string BatteryPowerState {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getBatteryPowerState' and count(parameter)=0]"
			[Register ("getBatteryPowerState", "()Ljava/lang/String;", "GetGetBatteryPowerStateHandler")]
			get {
				// Calls getBatteryPowerState(); the result is the string as delivered by Java,
				// with no parsing or mapping to another type here.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBatteryPowerState.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDirection;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type fixes the native shape: two pointer arguments (JNI environment and
		/// Java this) and a float result matching the "()F" signature.
		/// </summary>
		static Delegate GetGetDirectionHandler ()
		{
			if (cb_getDirection == null)
				cb_getDirection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDirection);
			return cb_getDirection;
		}

		/// <summary>
		/// A float crosses JNI by value, so the managed result is returned directly with no
		/// reference to create or free.
		/// </summary>
		static float n_GetDirection (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Direction;
		}
#pragma warning restore 0169

		public virtual unsafe float Direction {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getDirection' and count(parameter)=0]"
			[Register ("getDirection", "()F", "GetGetDirectionHandler")]
			get {
				// InvokeVirtualSingleMethod calls getDirection() and returns the Java float
				// unchanged; no unit conversion happens here, and the unit is read separately
				// through DirectionUnit.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getDirection.()F", this, null);
			}
		}

		static Delegate cb_getDirectionUnit;
#pragma warning disable 0169
		static Delegate GetGetDirectionUnitHandler ()
		{
			if (cb_getDirectionUnit == null)
				cb_getDirectionUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDirectionUnit);
			return cb_getDirectionUnit;
		}

		static short n_GetDirectionUnit (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DirectionUnit;
		}
#pragma warning restore 0169

		/// <summary>
		/// Java short ("S") maps to a signed 16-bit C# short, so the value ranges from -32768 to
		/// 32767; this class treats it only as a raw number.
		/// </summary>
		public virtual unsafe short DirectionUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getDirectionUnit' and count(parameter)=0]"
			[Register ("getDirectionUnit", "()S", "GetGetDirectionUnitHandler")]
			get {
				// InvokeVirtualInt16Method calls getDirectionUnit() and returns the short as-is.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getDirectionUnit.()S", this, null);
			}
		}

		static Delegate cb_getDistance;
#pragma warning disable 0169
		static Delegate GetGetDistanceHandler ()
		{
			if (cb_getDistance == null)
				cb_getDistance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDistance);
			return cb_getDistance;
		}

		/// <summary>
		/// Returns the managed peer's Distance straight to Java as a float.
		/// </summary>
		static float n_GetDistance (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Distance;
		}
#pragma warning restore 0169

		public virtual unsafe float Distance {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getDistance' and count(parameter)=0]"
			[Register ("getDistance", "()F", "GetGetDistanceHandler")]
			get {
				// Reads getDistance() from Java; pair it with DistanceUnit, since the float
				// carries no unit of its own.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getDistance.()F", this, null);
			}
		}

		static Delegate cb_getDistanceUnit;
#pragma warning disable 0169
		static Delegate GetGetDistanceUnitHandler ()
		{
			if (cb_getDistanceUnit == null)
				cb_getDistanceUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDistanceUnit);
			return cb_getDistanceUnit;
		}

		static short n_GetDistanceUnit (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DistanceUnit;
		}
#pragma warning restore 0169

		public virtual unsafe short DistanceUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getDistanceUnit' and count(parameter)=0]"
			[Register ("getDistanceUnit", "()S", "GetGetDistanceUnitHandler")]
			get {
				// Same short-returning call as DirectionUnit, keyed on getDistanceUnit.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getDistanceUnit.()S", this, null);
			}
		}

		static Delegate cb_getFirmwareRevision;
#pragma warning disable 0169
		static Delegate GetGetFirmwareRevisionHandler ()
		{
			if (cb_getFirmwareRevision == null)
				cb_getFirmwareRevision = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFirmwareRevision);
			return cb_getFirmwareRevision;
		}

		static IntPtr n_GetFirmwareRevision (IntPtr jnienv, IntPtr native__this)
		{
			// A managed override returning null reaches Java as a null string rather than an empty
			// one.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FirmwareRevision);
		}
#pragma warning restore 0169

		public virtual unsafe string FirmwareRevision {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getFirmwareRevision' and count(parameter)=0]"
			[Register ("getFirmwareRevision", "()Ljava/lang/String;", "GetGetFirmwareRevisionHandler")]
			get {
				// Converts and releases the Java string in one step, as in BatteryLevel.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFirmwareRevision.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getHardwareRevision;
#pragma warning disable 0169
		static Delegate GetGetHardwareRevisionHandler ()
		{
			if (cb_getHardwareRevision == null)
				cb_getHardwareRevision = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHardwareRevision);
			return cb_getHardwareRevision;
		}

		static IntPtr n_GetHardwareRevision (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HardwareRevision);
		}
#pragma warning restore 0169

		public virtual unsafe string HardwareRevision {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getHardwareRevision' and count(parameter)=0]"
			[Register ("getHardwareRevision", "()Ljava/lang/String;", "GetGetHardwareRevisionHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getHardwareRevision.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getHorizontalIncline;
#pragma warning disable 0169
		static Delegate GetGetHorizontalInclineHandler ()
		{
			if (cb_getHorizontalIncline == null)
				cb_getHorizontalIncline = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetHorizontalIncline);
			return cb_getHorizontalIncline;
		}

		static float n_GetHorizontalIncline (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HorizontalIncline;
		}
#pragma warning restore 0169

		public virtual unsafe float HorizontalIncline {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getHorizontalIncline' and count(parameter)=0]"
			[Register ("getHorizontalIncline", "()F", "GetGetHorizontalInclineHandler")]
			get {
				// Calls getHorizontalIncline(); like Direction, the float comes back unscaled.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getHorizontalIncline.()F", this, null);
			}
		}

		static Delegate cb_getInclination;
#pragma warning disable 0169
		static Delegate GetGetInclinationHandler ()
		{
			if (cb_getInclination == null)
				cb_getInclination = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetInclination);
			return cb_getInclination;
		}

		static float n_GetInclination (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Inclination;
		}
#pragma warning restore 0169

		public virtual unsafe float Inclination {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getInclination' and count(parameter)=0]"
			[Register ("getInclination", "()F", "GetGetInclinationHandler")]
			get {
				// Inclination has its own InclinationUnit short; this getter returns only the
				// float.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getInclination.()F", this, null);
			}
		}

		static Delegate cb_getInclinationUnit;
#pragma warning disable 0169
		static Delegate GetGetInclinationUnitHandler ()
		{
			if (cb_getInclinationUnit == null)
				cb_getInclinationUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetInclinationUnit);
			return cb_getInclinationUnit;
		}

		static short n_GetInclinationUnit (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InclinationUnit;
		}
#pragma warning restore 0169

		public virtual unsafe short InclinationUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getInclinationUnit' and count(parameter)=0]"
			[Register ("getInclinationUnit", "()S", "GetGetInclinationUnitHandler")]
			get {
				// Calls getInclinationUnit() and returns the short unchanged.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getInclinationUnit.()S", this, null);
			}
		}

		static Delegate cb_getManufacturerNameString;
#pragma warning disable 0169
		static Delegate GetGetManufacturerNameStringHandler ()
		{
			if (cb_getManufacturerNameString == null)
				cb_getManufacturerNameString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetManufacturerNameString);
			return cb_getManufacturerNameString;
		}

		static IntPtr n_GetManufacturerNameString (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ManufacturerNameString);
		}
#pragma warning restore 0169

		public virtual unsafe string ManufacturerNameString {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getManufacturerNameString' and count(parameter)=0]"
			[Register ("getManufacturerNameString", "()Ljava/lang/String;", "GetGetManufacturerNameStringHandler")]
			get {
				// Returns the manufacturer string as Java provides it; a Java null gives a managed
				// null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getManufacturerNameString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getResponse;
#pragma warning disable 0169
		static Delegate GetGetResponseHandler ()
		{
			if (cb_getResponse == null)
				cb_getResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetResponse);
			return cb_getResponse;
		}

		static short n_GetResponse (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Response;
		}
#pragma warning restore 0169

		/// <summary>
		/// Declared as short, this Response hides the string Response field property of
		/// ReceivedDataPacket: code holding the object as ReceivedBleDataPacket reads the Java
		/// getResponse() value, while code holding it as ReceivedDataPacket reads the Java response
		/// field.
		/// </summary>
		public virtual unsafe short Response {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getResponse' and count(parameter)=0]"
			[Register ("getResponse", "()S", "GetGetResponseHandler")]
			get {
				// Calls getResponse() with signature "()S", a different Java member from the base
				// class's "response" field.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getResponse.()S", this, null);
			}
		}

		static Delegate cb_getSerialNumber;
#pragma warning disable 0169
		static Delegate GetGetSerialNumberHandler ()
		{
			if (cb_getSerialNumber == null)
				cb_getSerialNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialNumber);
			return cb_getSerialNumber;
		}

		static IntPtr n_GetSerialNumber (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SerialNumber);
		}
#pragma warning restore 0169

		public virtual unsafe string SerialNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getSerialNumber' and count(parameter)=0]"
			[Register ("getSerialNumber", "()Ljava/lang/String;", "GetGetSerialNumberHandler")]
			get {
				// Calls getSerialNumber(); GetString copies the string out and frees its local
				// reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSerialNumber.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTemperatureMeasurement;
#pragma warning disable 0169
		static Delegate GetGetTemperatureMeasurementHandler ()
		{
			if (cb_getTemperatureMeasurement == null)
				cb_getTemperatureMeasurement = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTemperatureMeasurement);
			return cb_getTemperatureMeasurement;
		}

		static IntPtr n_GetTemperatureMeasurement (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).TemperatureMeasurement);
		}
#pragma warning restore 0169

		/// <summary>
		/// Typed as a string, not a number, so any numeric use requires parsing by the caller.
		/// </summary>
		public virtual unsafe string TemperatureMeasurement {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getTemperatureMeasurement' and count(parameter)=0]"
			[Register ("getTemperatureMeasurement", "()Ljava/lang/String;", "GetGetTemperatureMeasurementHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTemperatureMeasurement.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getVerticalIncline;
#pragma warning disable 0169
		static Delegate GetGetVerticalInclineHandler ()
		{
			if (cb_getVerticalIncline == null)
				cb_getVerticalIncline = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetVerticalIncline);
			return cb_getVerticalIncline;
		}

		static float n_GetVerticalIncline (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedBleDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).VerticalIncline;
		}
#pragma warning restore 0169

		public virtual unsafe float VerticalIncline {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedBleDataPacket']/method[@name='getVerticalIncline' and count(parameter)=0]"
			[Register ("getVerticalIncline", "()F", "GetGetVerticalInclineHandler")]
			get {
				// Calls getVerticalIncline() and returns the float unchanged.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getVerticalIncline.()F", this, null);
			}
		}

	}
}
#pragma warning restore 1591
