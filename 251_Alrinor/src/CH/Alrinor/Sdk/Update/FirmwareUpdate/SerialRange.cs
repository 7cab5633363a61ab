/*
 * Wraps a Java SerialRange object, built either empty or from two strings, and exposes its isValid
 * and splitSerial methods to managed code. Each call turns its string argument into a local Java
 * string, invokes the Java method through the shared _members table, and frees the local reference
 * in a finally block. SplitSerial returns the Java result as a managed SerialSplitResult wrapper.
 * Static handler pairs let Java calls to isValid and splitSerial reach overrides in a managed
 * subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Update.FirmwareUpdate {

	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate']/class[@name='SerialRange']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/update/FirmwareUpdate/SerialRange", DoNotGenerateAcw=true)]
	public class SerialRange : global::Java.Lang.Object {

		/// <summary>
		/// Peer-member table for the Java class SerialRange; the constructors and methods below
		/// find their JNI IDs through it by name-and-signature keys.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/SerialRange", typeof (SerialRange));

		internal static new IntPtr class_ref {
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
		/// Wraps an existing Java SerialRange; transfer decides whether this wrapper owns the given
		/// reference.
		/// </summary>
		protected SerialRange (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate']/class[@name='SerialRange']/constructor[@name='SerialRange' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SerialRange () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already attached Java instance leaves nothing to create.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// The signature ()V takes no arguments, so null is passed to both creation steps;
				// SetHandle makes this wrapper own the new object's local reference.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate']/class[@name='SerialRange']/constructor[@name='SerialRange' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe SerialRange (string p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// p0 and p1 become local Java strings and are passed in that order to the (String,
			// String) constructor. The finally releases both, whether or not construction throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		static Delegate cb_isValid_Ljava_lang_String_;
#pragma warning restore 0169

		/// <summary>
		/// Named by the Register attribute on IsValid; builds the delegate for
		/// n_IsValid_Ljava_lang_String_ on first use and caches it in the static field.
		/// </summary>
		static Delegate GetIsValid_Ljava_lang_String_Handler ()
		{
			if (cb_isValid_Ljava_lang_String_ == null)
				cb_isValid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsValid_Ljava_lang_String_);
			return cb_isValid_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls isValid on a managed subclass. The string argument's reference
		/// belongs to the JNI caller, so it is read with DoNotTransfer and not released here. The
		/// virtual IsValid then decides the result.
		/// </summary>
		static bool n_IsValid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SerialRange __this = global::Java.Lang.Object.GetObject<SerialRange> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IsValid (p0);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate']/class[@name='SerialRange']/method[@name='isValid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isValid", "(Ljava/lang/String;)Z", "GetIsValid_Ljava_lang_String_Handler")]
		public virtual unsafe bool IsValid (string p0)
		{
			// The Java boolean from isValid is returned directly; the finally frees the local
			// string even if the call throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isValid.(Ljava/lang/String;)Z", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate cb_splitSerial_Ljava_lang_String_;
#pragma warning restore 0169

		/// <summary>
		/// Returns the cached splitSerial handler delegate, creating it from
		/// n_SplitSerial_Ljava_lang_String_ on first use.
		/// </summary>
		static Delegate GetSplitSerial_Ljava_lang_String_Handler ()
		{
			if (cb_splitSerial_Ljava_lang_String_ == null)
				cb_splitSerial_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SplitSerial_Ljava_lang_String_);
			return cb_splitSerial_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side entry for splitSerial on a managed subclass; the managed SplitSerial result is
		/// turned back into a local JNI reference for the Java caller.
		/// </summary>
		static IntPtr n_SplitSerial_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SerialRange __this = global::Java.Lang.Object.GetObject<SerialRange> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.SerialSplitResult __ret = __this.SplitSerial (p0);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate']/class[@name='SerialRange']/method[@name='splitSerial' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("splitSerial", "(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/SerialSplitResult;", "GetSplitSerial_Ljava_lang_String_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.SerialSplitResult SplitSerial (string p0)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// GetObject with TransferLocalRef returns the managed wrapper for the Java
				// SerialSplitResult and takes over the local reference that the call returned.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("splitSerial.(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/SerialSplitResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.SerialSplitResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
