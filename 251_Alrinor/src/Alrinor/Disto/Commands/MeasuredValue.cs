/*
 * Exposes a Java measurement object to C# as a managed peer: each property and method here
 * forwards to the Java member of the same name through JNI, using the shared _members table to
 * find the class, its methods and its measurementConverter field. Calls go from C# out to Java
 * through the InvokeVirtual* helpers, while the static handler and n_ pairs carry calls the other
 * way, from Java back into C# overrides. Strings cross the boundary as local JNI references that
 * each path releases once it has copied or handed off the value. Constructors create the Java
 * object first and bind it to this peer before any member is used.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands {


	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/MeasuredValue", DoNotGenerateAcw=true)]
	public class MeasuredValue : global::Java.Lang.Object {
		/// <summary>
		/// Each cb_ field caches one callback delegate. It stays null until the matching
		/// Get...Handler method first builds it, and that delegate is then reused for every later
		/// registration.
		/// </summary>
		static Delegate cb_getConvertedValue;

		static Delegate cb_setConvertedValue_D;

		static Delegate cb_getConvertedValueStr;

		static Delegate cb_setConvertedValueStr_Ljava_lang_String_;

		static Delegate cb_getConvertedValueStrNoUnit;

		static Delegate cb_setConvertedValueStrNoUnit_Ljava_lang_String_;

		static Delegate cb_getOriginalValue;

		static Delegate cb_setOriginalValue_D;

		static Delegate cb_getUnit;

		static Delegate cb_setUnit_I;

		static Delegate cb_getUnitStr;

		static Delegate cb_setUnitStr_Ljava_lang_String_;

		static Delegate cb_convertAngle;

		static Delegate cb_convertDistance;

		static Delegate cb_setMeasurementConverter;

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/field[@name='measurementConverter']"
		[Register ("measurementConverter")]
		protected global::Alrinor.Disto.Commands.MeasurementConverter MeasurementConverter {
			// Reads the Java field directly, with no getter call, using the "name.signature" key;
			// the local reference returned by the field read is handed to GetObject, which takes
			// ownership of it.
			get { return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasurementConverter> (_members.InstanceFields.GetObjectValue ("measurementConverter.Lch/alrinor/sdk/commands/MeasurementConverter;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// A local JNI handle is made for the managed converter, so the field store has a
				// reference it can pass to Java.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("measurementConverter.Lch/alrinor/sdk/commands/MeasurementConverter;", this, new JniObjectReference (native_value));
				} finally {
					// The field now holds its own reference to the object, so the temporary local
					// handle is released even when SetValue throws; without this, local references
					// would pile up on each assignment.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The JNI class handle that _members resolves from the registered Java class name; it is
		/// shared by every instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this class and ThresholdType against an instance's real type to
		/// tell whether it is this exact class or a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer tells the base how to
		/// treat the incoming reference, for example whether to take over and free a local one.
		/// </summary>
		protected MeasuredValue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/constructor[@name='MeasuredValue' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe MeasuredValue () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java object has been attached, so the constructor
			// returns instead of creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed instead of typeof(MeasuredValue), so a managed subclass
				// creates an instance of its own Java type and not of the base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The Java constructor body runs only here, after SetHandle has bound the new
				// object to this peer; any Java callbacks made during construction can therefore
				// already find the managed instance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/constructor[@name='MeasuredValue' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register (".ctor", "(D)V", "")]
		public unsafe MeasuredValue (double p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The argument array lives on the stack and only has to last until
				// FinishCreateInstance returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __r = _members.InstanceMethods.StartCreateInstance ("(D)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(D)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/constructor[@name='MeasuredValue' and count(parameter)=2 and parameter[1][@type='double'] and parameter[2][@type='short']]"
		[Register (".ctor", "(DS)V", "")]
		public unsafe MeasuredValue (double p0, short p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The short maps to the JNI "S" in the "(DS)V" signature; changing the C#
				// parameter type without changing the signature would make the constructor lookup
				// fail.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __r = _members.InstanceMethods.StartCreateInstance ("(DS)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(DS)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/constructor[@name='MeasuredValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe MeasuredValue (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A Java string is created before the try block so that it exists for both creation
			// steps; the finally block frees it once the constructor has run, whether or not that
			// succeeded.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Named as the third argument of the getter's Register attribute, so the runtime calls it
		/// when a Java class bound to a managed subclass registers its native methods; it builds
		/// the delegate lazily and caches it in cb_getConvertedValue.
		/// </summary>
		static Delegate GetGetConvertedValueHandler ()
		{
			if (cb_getConvertedValue == null)
				cb_getConvertedValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetConvertedValue);
			return cb_getConvertedValue;
		}

		/// <summary>
		/// Entry point for Java into C#: it looks up the managed peer for the Java object and reads
		/// the virtual property, so a C# override runs. DoNotTransfer is used because the
		/// this-reference belongs to the JNI call and must not be freed here.
		/// </summary>
		static double n_GetConvertedValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConvertedValue;
		}

		static Delegate GetSetConvertedValue_DHandler ()
		{
			if (cb_setConvertedValue_D == null)
				cb_setConvertedValue_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetConvertedValue_D);
			return cb_setConvertedValue_D;
		}

		static void n_SetConvertedValue_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ConvertedValue = p0;
		}

		/// <summary>
		/// Converted numeric value held by the Java object; both accessors only forward to the Java
		/// getter and setter and keep no managed copy.
		/// </summary>
		public virtual unsafe double ConvertedValue {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getConvertedValue' and count(parameter)=0]"
			[Register ("getConvertedValue", "()D", "GetGetConvertedValueHandler")]
			get {
				// The key is the Java method name followed by its JNI signature; if it does not
				// match the Java class exactly, the lookup fails at call time and not at build
				// time.
				const string __id = "getConvertedValue.()D";
				try {
					// When the instance is a managed subclass, the call is made non-virtually to
					// the Java implementation, so a C# override that calls base does not come back
					// into itself through Java.
					double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setConvertedValue", "(D)V", "GetSetConvertedValue_DHandler")]
			set {
				const string __id = "setConvertedValue.(D)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A double goes into the JNI argument directly as a primitive, so no reference
				// needs releasing afterwards, unlike the string setters.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate GetGetConvertedValueStrHandler ()
		{
			if (cb_getConvertedValueStr == null)
				cb_getConvertedValueStr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConvertedValueStr);
			return cb_getConvertedValueStr;
		}

		static IntPtr n_GetConvertedValueStr (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The new local string reference is returned to Java, which then owns it, so it is not
			// deleted here.
			return JNIEnv.NewString (__this.ConvertedValueStr);
		}

		static Delegate GetSetConvertedValueStr_Ljava_lang_String_Handler ()
		{
			if (cb_setConvertedValueStr_Ljava_lang_String_ == null)
				cb_setConvertedValueStr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConvertedValueStr_Ljava_lang_String_);
			return cb_setConvertedValueStr_Ljava_lang_String_;
		}

		static void n_SetConvertedValueStr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string argument belongs to the calling Java frame, so it is copied with
			// DoNotTransfer and left for Java to release.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConvertedValueStr = p0;
		}

		public virtual unsafe string ConvertedValueStr {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getConvertedValueStr' and count(parameter)=0]"
			[Register ("getConvertedValueStr", "()Ljava/lang/String;", "GetGetConvertedValueStrHandler")]
			get {
				const string __id = "getConvertedValueStr.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef makes GetString free the returned local reference after
					// copying it into a managed string.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setConvertedValueStr", "(Ljava/lang/String;)V", "GetSetConvertedValueStr_Ljava_lang_String_Handler")]
			set {
				const string __id = "setConvertedValueStr.(Ljava/lang/String;)V";
				// The Java copy of the value is freed in the finally block after the setter call,
				// even if the call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate GetGetConvertedValueStrNoUnitHandler ()
		{
			if (cb_getConvertedValueStrNoUnit == null)
				cb_getConvertedValueStrNoUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConvertedValueStrNoUnit);
			return cb_getConvertedValueStrNoUnit;
		}

		static IntPtr n_GetConvertedValueStrNoUnit (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ConvertedValueStrNoUnit);
		}

		static Delegate GetSetConvertedValueStrNoUnit_Ljava_lang_String_Handler ()
		{
			if (cb_setConvertedValueStrNoUnit_Ljava_lang_String_ == null)
				cb_setConvertedValueStrNoUnit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConvertedValueStrNoUnit_Ljava_lang_String_);
			return cb_setConvertedValueStrNoUnit_Ljava_lang_String_;
		}

		static void n_SetConvertedValueStrNoUnit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConvertedValueStrNoUnit = p0;
		}

		/// <summary>
		/// Same pattern as ConvertedValueStr, including its string ownership rules, but it targets
		/// the Java getter and setter for the text form without a unit.
		/// </summary>
		public virtual unsafe string ConvertedValueStrNoUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getConvertedValueStrNoUnit' and count(parameter)=0]"
			[Register ("getConvertedValueStrNoUnit", "()Ljava/lang/String;", "GetGetConvertedValueStrNoUnitHandler")]
			get {
				const string __id = "getConvertedValueStrNoUnit.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setConvertedValueStrNoUnit", "(Ljava/lang/String;)V", "GetSetConvertedValueStrNoUnit_Ljava_lang_String_Handler")]
			set {
				const string __id = "setConvertedValueStrNoUnit.(Ljava/lang/String;)V";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached and lazily created in the same way as the other handlers, so a Java subclass's
		/// call to getOriginalValue reaches a C# override.
		/// </summary>
		static Delegate GetGetOriginalValueHandler ()
		{
			if (cb_getOriginalValue == null)
				cb_getOriginalValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetOriginalValue);
			return cb_getOriginalValue;
		}

		static double n_GetOriginalValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OriginalValue;
		}

		static Delegate GetSetOriginalValue_DHandler ()
		{
			if (cb_setOriginalValue_D == null)
				cb_setOriginalValue_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetOriginalValue_D);
			return cb_setOriginalValue_D;
		}

		static void n_SetOriginalValue_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OriginalValue = p0;
		}

		/// <summary>
		/// Double value as kept by the Java object; a C# override of either accessor is reached
		/// from Java through n_GetOriginalValue and n_SetOriginalValue_D.
		/// </summary>
		public virtual unsafe double OriginalValue {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getOriginalValue' and count(parameter)=0]"
			[Register ("getOriginalValue", "()D", "GetGetOriginalValueHandler")]
			get {
				const string __id = "getOriginalValue.()D";
				try {
					double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setOriginalValue", "(D)V", "GetSetOriginalValue_DHandler")]
			set {
				const string __id = "setOriginalValue.(D)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate GetGetUnitHandler ()
		{
			if (cb_getUnit == null)
				cb_getUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetUnit);
			return cb_getUnit;
		}

		static int n_GetUnit (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Unit;
		}

		static Delegate GetSetUnit_IHandler ()
		{
			if (cb_setUnit_I == null)
				cb_setUnit_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetUnit_I);
			return cb_setUnit_I;
		}

		static void n_SetUnit_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Unit = p0;
		}

		/// <summary>
		/// Exposed as int, matching the Java "()I" and "(I)V" signatures, while the two-argument
		/// constructor takes a short; the values are passed as they are and never converted here.
		/// </summary>
		public virtual unsafe int Unit {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getUnit' and count(parameter)=0]"
			[Register ("getUnit", "()I", "GetGetUnitHandler")]
			get {
				const string __id = "getUnit.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Setter registered against GetSetUnit_IHandler, so Java calls to setUnit on a managed
			// subclass come back through n_SetUnit_I.
			[Register ("setUnit", "(I)V", "GetSetUnit_IHandler")]
			set {
				const string __id = "setUnit.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate GetGetUnitStrHandler ()
		{
			if (cb_getUnitStr == null)
				cb_getUnitStr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUnitStr);
			return cb_getUnitStr;
		}

		static IntPtr n_GetUnitStr (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.UnitStr);
		}

		static Delegate GetSetUnitStr_Ljava_lang_String_Handler ()
		{
			if (cb_setUnitStr_Ljava_lang_String_ == null)
				cb_setUnitStr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUnitStr_Ljava_lang_String_);
			return cb_setUnitStr_Ljava_lang_String_;
		}

		static void n_SetUnitStr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UnitStr = p0;
		}

		/// <summary>
		/// String form handled like the other string properties: getter results are copied and
		/// their local reference freed, and setter arguments are released after the call.
		/// </summary>
		public virtual unsafe string UnitStr {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='getUnitStr' and count(parameter)=0]"
			[Register ("getUnitStr", "()Ljava/lang/String;", "GetGetUnitStrHandler")]
			get {
				const string __id = "getUnitStr.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setUnitStr", "(Ljava/lang/String;)V", "GetSetUnitStr_Ljava_lang_String_Handler")]
			set {
				const string __id = "setUnitStr.(Ljava/lang/String;)V";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Handler for convertAngle, which takes no parameters, so the delegate carries only the
		/// JNI environment and this pointer and returns a double.
		/// </summary>
		static Delegate GetConvertAngleHandler ()
		{
			if (cb_convertAngle == null)
				cb_convertAngle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_ConvertAngle);
			return cb_convertAngle;
		}

		static double n_ConvertAngle (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConvertAngle ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='convertAngle' and count(parameter)=0]"
		[Register ("convertAngle", "()D", "GetConvertAngleHandler")]
		public virtual unsafe double ConvertAngle ()
		{
			// Takes no arguments and passes null for the argument array; the result is whatever
			// the Java method computes from the object's state.
			const string __id = "convertAngle.()D";
			try {
				double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate GetConvertDistanceHandler ()
		{
			if (cb_convertDistance == null)
				cb_convertDistance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_ConvertDistance);
			return cb_convertDistance;
		}

		static double n_ConvertDistance (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConvertDistance ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='convertDistance' and count(parameter)=0]"
		[Register ("convertDistance", "()D", "GetConvertDistanceHandler")]
		public virtual unsafe double ConvertDistance ()
		{
			// Same calling shape as ConvertAngle, but it targets the Java method convertDistance.
			const string __id = "convertDistance.()D";
			try {
				double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Unlike the other handlers, the delegate type here is Action&lt;IntPtr, IntPtr&gt;,
		/// because the Java method takes nothing and returns void.
		/// </summary>
		static Delegate GetSetMeasurementConverterHandler ()
		{
			if (cb_setMeasurementConverter == null)
				cb_setMeasurementConverter = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetMeasurementConverter);
			return cb_setMeasurementConverter;
		}

		/// <summary>
		/// Lets a Java call to setMeasurementConverter reach a managed override of the protected
		/// method, as the property callbacks do.
		/// </summary>
		static void n_SetMeasurementConverter (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.MeasuredValue __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMeasurementConverter ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='MeasuredValue']/method[@name='setMeasurementConverter' and count(parameter)=0]"
		[Register ("setMeasurementConverter", "()V", "GetSetMeasurementConverterHandler")]
		protected virtual unsafe void SetMeasurementConverter ()
		{
			// Protected and virtual, so only this class and its subclasses can call it; a subclass
			// can override it, and Java then reaches that override through the handler.
			const string __id = "setMeasurementConverter.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Every member above depends on this table, which is built from the Java class name and
		/// the managed type. Field keys and method ids are resolved against that class, so the name
		/// must match the Java class exactly or every lookup fails.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/MeasuredValue", typeof (MeasuredValue));
	}
}
