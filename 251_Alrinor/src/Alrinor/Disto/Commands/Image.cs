/*
 * Wraps a Java class so managed code can create it, read and write its image byte array and two
 * short crosshair coordinates, and override those accessors in a managed subclass. Each public
 * method looks up a Java method by name and JNI signature in the shared `_members` table and calls
 * it on the wrapped Java instance. Each accessor also has a static `n_` callback and a cached
 * delegate, through which Java calls back into a managed override. Byte arrays and strings are
 * copied across the boundary, and local references are released once the call finishes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands {

	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/Image", DoNotGenerateAcw=true)]
	public class Image : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every instance: it binds this managed type to the Java class name and caches
		/// the method IDs resolved through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/Image", typeof (Image));
		internal static new IntPtr class_ref {
			get {
				// Gives the JNI class handle for the Java class that `_members` is bound to.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with `ThresholdType`, this tells the invocation helpers which class the binding
		/// declares, so they can tell a plain instance from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; `transfer` says whether this wrapper takes over
		/// the passed reference.
		/// </summary>
		protected Image (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/constructor[@name='Image' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Image () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java side created this object and is only
			// attaching its managed peer, so a second Java instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing `GetType()` lets a managed subclass get its own Java counterpart rather
				// than the base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference returned by creation, so it is not
				// deleted separately.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate built once by the handler method below; a null value means it has not
		/// been built yet.
		/// </summary>
		static Delegate cb_getImageBytes;
#pragma warning disable 0169
		/// <summary>
		/// Found by the name in the `Register` attribute, not called directly, so that Java can
		/// reach a managed override of `GetImageBytes`.
		/// </summary>
		static Delegate GetGetImageBytesHandler ()
		{
			if (cb_getImageBytes == null)
				cb_getImageBytes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageBytes);
			return cb_getImageBytes;
		}

		static IntPtr n_GetImageBytes (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` is used because the JNI `this` reference belongs to the Java caller.
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed result into a new Java byte array and returns that reference to
			// Java.
			return JNIEnv.NewArray (__this.GetImageBytes ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='getImageBytes' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getImageBytes", "()[B", "GetGetImageBytesHandler")]
		public virtual unsafe byte[] GetImageBytes ()
		{
			// The ID is the Java method name followed by its JNI signature; `()[B` means no
			// arguments and a `byte[]` return.
			const string __id = "getImageBytes.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the returned Java array into a new managed `byte[]` and frees the local
				// reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for the x-coordinate getter, built the first time it is
		/// requested.
		/// </summary>
		static Delegate cb_getxCoordinateCrosshair;
#pragma warning disable 0169
		static Delegate GetGetxCoordinateCrosshairHandler ()
		{
			if (cb_getxCoordinateCrosshair == null)
				cb_getxCoordinateCrosshair = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetxCoordinateCrosshair);
			return cb_getxCoordinateCrosshair;
		}

		/// <summary>
		/// A `short` crosses JNI as is, so the override's result is returned with no conversion.
		/// </summary>
		static short n_GetxCoordinateCrosshair (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetxCoordinateCrosshair ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='getxCoordinateCrosshair' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getxCoordinateCrosshair", "()S", "GetGetxCoordinateCrosshairHandler")]
		public virtual unsafe short GetxCoordinateCrosshair ()
		{
			// `()S` is the JNI signature for no arguments and a `short` return.
			const string __id = "getxCoordinateCrosshair.()S";
			try {
				return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for the y-coordinate getter.
		/// </summary>
		static Delegate cb_getyCoordinateCrosshair;
#pragma warning disable 0169
		static Delegate GetGetyCoordinateCrosshairHandler ()
		{
			if (cb_getyCoordinateCrosshair == null)
				cb_getyCoordinateCrosshair = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetyCoordinateCrosshair);
			return cb_getyCoordinateCrosshair;
		}

		static short n_GetyCoordinateCrosshair (IntPtr jnienv, IntPtr native__this)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetyCoordinateCrosshair ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='getyCoordinateCrosshair' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getyCoordinateCrosshair", "()S", "GetGetyCoordinateCrosshairHandler")]
		public virtual unsafe short GetyCoordinateCrosshair ()
		{
			// `()S` is the JNI signature for no arguments and a `short` return.
			const string __id = "getyCoordinateCrosshair.()S";
			try {
				return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for the `byte[]` overload of `setImageBytes`.
		/// </summary>
		static Delegate cb_setImageBytes_arrayB;
#pragma warning disable 0169
		static Delegate GetSetImageBytes_arrayBHandler ()
		{
			if (cb_setImageBytes_arrayB == null)
				cb_setImageBytes_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetImageBytes_arrayB);
			return cb_setImageBytes_arrayB;
		}

		static void n_SetImageBytes_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the incoming Java array into a managed array before the override sees it.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetImageBytes (p0);
			// Writes any changes the managed override made back into the caller's Java array, so
			// both sides end with the same contents.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='setImageBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setImageBytes", "([B)V", "GetSetImageBytes_arrayBHandler")]
		public virtual unsafe void SetImageBytes (byte[] p0)
		{
			const string __id = "setImageBytes.([B)V";
			// The Java method gets a copy of `p0`, not the managed array itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// One stack slot holds the single argument, so no heap allocation is needed per
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// For a non-null array, changes the Java method made are copied back into `p0` and
				// the temporary Java array is released; both steps are skipped when `p0` is null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for the `String` overload; it shares the Java name with the
		/// `byte[]` overload and is told apart by its signature.
		/// </summary>
		static Delegate cb_setImageBytes_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetImageBytes_Ljava_lang_String_Handler ()
		{
			if (cb_setImageBytes_Ljava_lang_String_ == null)
				cb_setImageBytes_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetImageBytes_Ljava_lang_String_);
			return cb_setImageBytes_Ljava_lang_String_;
		}

		static void n_SetImageBytes_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string to a managed string without taking over the caller's
			// reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetImageBytes (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='setImageBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setImageBytes", "(Ljava/lang/String;)V", "GetSetImageBytes_Ljava_lang_String_Handler")]
		public virtual unsafe void SetImageBytes (string p0)
		{
			const string __id = "setImageBytes.(Ljava/lang/String;)V";
			// Creates a Java string as a local reference, which the `finally` block deletes even
			// if the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for the x-coordinate setter.
		/// </summary>
		static Delegate cb_setxCoordinateCrosshair_S;
#pragma warning disable 0169
		static Delegate GetSetxCoordinateCrosshair_SHandler ()
		{
			if (cb_setxCoordinateCrosshair_S == null)
				cb_setxCoordinateCrosshair_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetxCoordinateCrosshair_S);
			return cb_setxCoordinateCrosshair_S;
		}

		/// <summary>
		/// Java passes the `short` straight through to the managed override.
		/// </summary>
		static void n_SetxCoordinateCrosshair_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetxCoordinateCrosshair (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='setxCoordinateCrosshair' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("setxCoordinateCrosshair", "(S)V", "GetSetxCoordinateCrosshair_SHandler")]
		public virtual unsafe void SetxCoordinateCrosshair (short p0)
		{
			// `(S)V` is the JNI signature for a single `short` argument and no return value.
			const string __id = "setxCoordinateCrosshair.(S)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for the y-coordinate setter.
		/// </summary>
		static Delegate cb_setyCoordinateCrosshair_S;
#pragma warning disable 0169
		static Delegate GetSetyCoordinateCrosshair_SHandler ()
		{
			if (cb_setyCoordinateCrosshair_S == null)
				cb_setyCoordinateCrosshair_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetyCoordinateCrosshair_S);
			return cb_setyCoordinateCrosshair_S;
		}

		/// <summary>
		/// Java passes the `short` straight through to the managed override.
		/// </summary>
		static void n_SetyCoordinateCrosshair_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Alrinor.Disto.Commands.Image __this = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetyCoordinateCrosshair (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Image']/method[@name='setyCoordinateCrosshair' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("setyCoordinateCrosshair", "(S)V", "GetSetyCoordinateCrosshair_SHandler")]
		public virtual unsafe void SetyCoordinateCrosshair (short p0)
		{
			// `(S)V` is the JNI signature for a single `short` argument and no return value.
			const string __id = "setyCoordinateCrosshair.(S)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
