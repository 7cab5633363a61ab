/*
 * Wraps an existing Java class so that managed code can create instances of it and call its single
 * string method. Java code can also reach a managed override of that method. Outgoing calls go
 * through _members, which holds the Java class and looks up methods by name and signature.
 * Incoming calls reach n_SetDistocomData_Ljava_lang_String_ through the handler that the Register
 * attribute names.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Alrinor.Disto.Devices
{
	[Register ("ch/alrinor/sdk/Devices/ResponseHelper", DoNotGenerateAcw=true)]
	public class ResponseHelper : Java.Lang.Object
	{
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

		protected ResponseHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe ResponseHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a managed subclass start its own registered Java class. SetHandle
			// must run before FinishCreateInstance, because the Java constructor is invoked on
			// this object's handle.
			JniObjectReference peerRef = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (peerRef.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_setDistocomData_Ljava_lang_String_;
		static Delegate GetSetDistocomData_Ljava_lang_String_Handler ()
		{
			// The delegate is built on the first request and kept in the static field, so every
			// later request returns the same delegate.
			if (cb_setDistocomData_Ljava_lang_String_ == null)
				cb_setDistocomData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDistocomData_Ljava_lang_String_);
			return cb_setDistocomData_Ljava_lang_String_;
		}

		static void n_SetDistocomData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Alrinor.Disto.Devices.ResponseHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDistocomData (p0!);
		}

		[Register ("setDistocomData", "(Ljava/lang/String;)V", "GetSetDistocomData_Ljava_lang_String_Handler")]
		public virtual unsafe void SetDistocomData (string p0)
		{
			// NewString gives a local reference, so the finally block deletes it whether or not
			// the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDistocomData.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Devices/ResponseHelper", typeof (ResponseHelper));
	}
}
