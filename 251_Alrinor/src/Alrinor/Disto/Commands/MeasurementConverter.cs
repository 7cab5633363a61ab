/*
 * Gives managed code access to a Java measurement-conversion class through JNI. Every field,
 * method and constructor is reached through the shared _members table, which finds Java members by
 * a name-plus-signature string and calls them on the Java peer behind this object. Each
 * overridable Java method has three parts that work together: a lazily filled static delegate
 * cache, a static n_ entry point that Java calls when a managed subclass overrides the method, and
 * the managed method that calls into Java. MeasuredValue arguments and results cross the boundary
 * as handles and are wrapped back into managed objects. An instance needs a valid Handle, set by
 * one of the two constructors, before any instance member is used.
 */
using System;
using Android.Runtime;
using Java.Interop;
using JObjectRef = Java.Interop.JniObjectReference;
namespace Alrinor.Disto.Commands
{
	/// <summary>
	/// The attribute binds this type to the named Java class, and DoNotGenerateAcw=true stops a
	/// Java wrapper class from being produced for this type, because the Java class it binds
	/// already exists.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/MeasurementConverter", DoNotGenerateAcw=true)]
	public class MeasurementConverter : global::Java.Lang.Object {

		/// <summary>
		/// The per-class lookup table that every member below uses; it caches JNI field and method
		/// IDs under keys like "name.signature", and the typeof argument ties the Java class name
		/// to this managed type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/MeasurementConverter", typeof (MeasurementConverter));

		/// <summary>
		/// Reads and writes the Java instance field METER2FEET on each access instead of caching
		/// it, so a change made on the Java side shows on the next read; it is protected, so only
		/// subclasses can reach it.
		/// </summary>
		[global::Android.Runtime.Register ("METER2FEET")]
		protected double Meter2feet {
			get {
				return _members.InstanceFields.GetDoubleValue ("METER2FEET.D", this);
			}
			set {
				_members.InstanceFields.SetValue ("METER2FEET.D", this, value);
			}
		}

		/// <summary>
		/// Same pattern as Meter2feet, but for an int field; the remaining Unit* properties each
		/// read and write one Java int field of the same name in the same way.
		/// </summary>
		[global::Android.Runtime.Register ("UNIT_FEET")]
		protected int UnitFeet {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FEET.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FEET.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FEET_100TH")]
		protected int UnitFeet100th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FEET_100TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FEET_100TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FEET_10TH")]
		protected int UnitFeet10th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FEET_10TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FEET_10TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FTIN_16TH_APO")]
		protected int UnitFtin16thApo {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FTIN_16TH_APO.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FTIN_16TH_APO.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FTIN_32TH_APO")]
		protected int UnitFtin32thApo {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FTIN_32TH_APO.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FTIN_32TH_APO.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FTIN_4TH_APO")]
		protected int UnitFtin4thApo {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FTIN_4TH_APO.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FTIN_4TH_APO.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_FTIN_8TH_APO")]
		protected int UnitFtin8thApo {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_FTIN_8TH_APO.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_FTIN_8TH_APO.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH")]
		protected int UnitInch {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH2_100TH")]
		protected int UnitInch2100th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH2_100TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH2_100TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_100TH")]
		protected int UnitInch100th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_100TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_100TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_10TH")]
		protected int UnitInch10th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_10TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_10TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_16TH")]
		protected int UnitInch16th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_16TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_16TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_32TH")]
		protected int UnitInch32th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_32TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_32TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_4TH")]
		protected int UnitInch4th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_4TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_4TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_INCH_8TH")]
		protected int UnitInch8th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_INCH_8TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_INCH_8TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_MANUAL")]
		protected int UnitManual {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_MANUAL.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_MANUAL.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_METER")]
		protected int UnitMeter {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_METER.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_METER.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_METER_10TH")]
		protected int UnitMeter10th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_METER_10TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_METER_10TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_METER_CM")]
		protected int UnitMeterCm {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_METER_CM.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_METER_CM.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_METER_MM_10TH")]
		protected int UnitMeterMm10th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_METER_MM_10TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_METER_MM_10TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_MM")]
		protected int UnitMm {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_MM.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_MM.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_MM_10TH")]
		protected int UnitMm10th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_MM_10TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_MM_10TH.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("UNIT_YARD_1000TH")]
		protected int UnitYard1000th {
			get {
				return _members.InstanceFields.GetInt32Value ("UNIT_YARD_1000TH.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("UNIT_YARD_1000TH.I", this, value);
			}
		}
		/// <summary>
		/// Raw JNI handle of the Java class, read from the cached peer type of _members; it is
		/// internal, so other types in this assembly can use it without going through an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base class this class's lookup table, so that members resolve
		/// against this Java class rather than a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, lets the base class tell an instance of exactly this bound
		/// type apart from an instance of a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that _members was built for, which is MeasurementConverter itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// new wrapper takes over the given reference or leaves it to the caller.
		/// </summary>
		protected MeasurementConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasurementConverter']/constructor[@name='MeasurementConverter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe MeasurementConverter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Handle is already non-zero when the Java object exists first and this managed
			// peer is being attached to it; going on would build a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the Java class that matches GetType(), so a managed
			// subclass gets its own Java class and not this one.
			JObjectRef __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Takes over the local reference, which must happen before FinishCreateInstance so
			// that the handle is in place when the Java "()V" constructor runs on it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cache for the delegate that the handler named in the Register attribute on ConvertAngle
		/// returns when the runtime wires up a managed override of convertAngle.
		/// </summary>
		static Delegate cb_convertAngle_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		static Delegate GetConvertAngle_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			// Built on the first request and reused after that, so the same delegate is handed out
			// on every later call.
			if (cb_convertAngle_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_convertAngle_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ConvertAngle_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_convertAngle_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Entry point Java calls for a managed override: it wraps the raw this and argument
		/// handles with DoNotTransfer, because those references belong to the calling Java frame,
		/// then calls the virtual C# method.
		/// </summary>
		static IntPtr n_ConvertAngle_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue __ret = __this.ConvertAngle (p0);
			// Hands the result back as a new local reference that the Java caller then owns.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the value to the Java convertAngle and wraps the MeasuredValue it returns; the
		/// conversion itself happens on the Java side.
		/// </summary>
		[Register ("convertAngle", "(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;", "GetConvertAngle_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe global::Alrinor.Disto.Commands.MeasuredValue ConvertAngle (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			const string __id = "convertAngle.(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument becomes a zero handle, which Java receives as null instead of
			// failing here with a managed exception.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef makes the returned wrapper take over the result's local reference.
			return global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasuredValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for a managed override of convertDistance, filled the same way as the one
		/// for convertAngle.
		/// </summary>
		static Delegate cb_convertDistance_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		static Delegate GetConvertDistance_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_convertDistance_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_convertDistance_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ConvertDistance_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_convertDistance_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Same round trip as the convertAngle entry point: wrap both handles without taking
		/// ownership, call the override, return a new local reference.
		/// </summary>
		static IntPtr n_ConvertDistance_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue __ret = __this.ConvertDistance (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same calling pattern as ConvertAngle: the argument goes by handle (zero for null) and
		/// the returned MeasuredValue is wrapped with ownership of its local reference.
		/// </summary>
		[Register ("convertDistance", "(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;", "GetConvertDistance_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe global::Alrinor.Disto.Commands.MeasuredValue ConvertDistance (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			const string __id = "convertDistance.(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasuredValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Calls a static Java getter with no arguments (hence the null argument pointer) each time
		/// it is read; its "()S" signature returns a Java short, which maps to a C# short.
		/// </summary>
		public static unsafe short DefaultDirectionAngleUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasurementConverter']/method[@name='getDefaultDirectionAngleUnit' and count(parameter)=0]"
			[Register ("getDefaultDirectionAngleUnit", "()S", "GetGetDefaultDirectionAngleUnitHandler")]
			get {
				const string __id = "getDefaultDirectionAngleUnit.()S";
			
				var __rm = _members.StaticMethods.InvokeInt16Method (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// Same as DefaultDirectionAngleUnit, but it calls getDefaultWifiAngleUnit; the value is
		/// not cached between reads.
		/// </summary>
		public static unsafe short DefaultWifiAngleUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasurementConverter']/method[@name='getDefaultWifiAngleUnit' and count(parameter)=0]"
			[Register ("getDefaultWifiAngleUnit", "()S", "GetGetDefaultWifiAngleUnitHandler")]
			get {
				const string __id = "getDefaultWifiAngleUnit.()S";
			
				var __rm = _members.StaticMethods.InvokeInt16Method (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// Same as the other two static getters, but it calls getDefaultWifiDistanceUnit.
		/// </summary>
		public static unsafe short DefaultWifiDistanceUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasurementConverter']/method[@name='getDefaultWifiDistanceUnit' and count(parameter)=0]"
			[Register ("getDefaultWifiDistanceUnit", "()S", "GetGetDefaultWifiDistanceUnitHandler")]
			get {
				const string __id = "getDefaultWifiDistanceUnit.()S";
			
				var __rm = _members.StaticMethods.InvokeInt16Method (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for a managed override of getFractioned; unlike the others, its signature
		/// takes a double and an int by value.
		/// </summary>
		static Delegate cb_getFractioned_DI;
#pragma warning disable 0169
		static Delegate GetGetFractioned_DIHandler ()
		{
			if (cb_getFractioned_DI == null)
				cb_getFractioned_DI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, int, IntPtr>) n_GetFractioned_DI);
			return cb_getFractioned_DI;
		}

		/// <summary>
		/// The double and int come in as plain values, so unlike the object arguments they need no
		/// wrapping before the override is called.
		/// </summary>
		static IntPtr n_GetFractioned_DI (IntPtr jnienv, IntPtr native__this, double p0, int p1)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.GetFractioned (p0, p1);
			// Turns the managed string back into a new Java string reference for the Java caller.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a double and an int to the Java getFractioned and returns its result as a managed
		/// string; the formatting is done on the Java side.
		/// </summary>
		[Register ("getFractioned", "(DI)Ljava/lang/String;", "GetGetFractioned_DIHandler")]
		protected virtual unsafe string GetFractioned (double p0, int p1)
		{
			const string __id = "getFractioned.(DI)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Primitive arguments go straight into JniArgumentValue, in the order that the "(DI)"
			// signature gives.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Copies the Java string into a managed string and, through TransferLocalRef, takes
			// over and frees the local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for a managed override of setAreaValue.
		/// </summary>
		static Delegate cb_setAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		static Delegate GetSetAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the Java-owned handles without taking ownership, calls the override and returns
		/// its MeasuredValue as a new local reference.
		/// </summary>
		static IntPtr n_SetAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue __ret = __this.SetAreaValue (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected and virtual, so only subclasses can call or override it; it sends the value to
		/// the Java setAreaValue and wraps the MeasuredValue that comes back.
		/// </summary>
		[Register ("setAreaValue", "(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;", "GetSetAreaValue_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		protected virtual unsafe global::Alrinor.Disto.Commands.MeasuredValue SetAreaValue (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			const string __id = "setAreaValue.(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasuredValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for a managed override of setValueAccordingToUnit.
		/// </summary>
		static Delegate cb_setValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		static Delegate GetSetValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Same handle round trip as the other MeasuredValue entry points.
		/// </summary>
		static IntPtr n_SetValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue __ret = __this.SetValueAccordingToUnit (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the value to the Java setValueAccordingToUnit and wraps what it returns; the unit
		/// handling happens in Java.
		/// </summary>
		[Register ("setValueAccordingToUnit", "(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;", "GetSetValueAccordingToUnit_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		protected virtual unsafe global::Alrinor.Disto.Commands.MeasuredValue SetValueAccordingToUnit (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			const string __id = "setValueAccordingToUnit.(Lch/alrinor/sdk/commands/MeasuredValue;)Lch/alrinor/sdk/commands/MeasuredValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasuredValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setVolumeValue; because the Java method returns void, the delegate is
		/// an Action and not a Func.
		/// </summary>
		static Delegate cb_setVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		static Delegate GetSetVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Returns nothing to Java, so it only wraps the handles and calls the override.
		/// </summary>
		static void n_SetVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MeasurementConverter __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Commands.MeasurementConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVolumeValue (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java setVolumeValue through InvokeVirtualVoidMethod, and because the signature
		/// ends in V there is no result to wrap.
		/// </summary>
		[Register ("setVolumeValue", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetVolumeValue_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		protected virtual unsafe void SetVolumeValue (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			const string __id = "setVolumeValue.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

	}
}
