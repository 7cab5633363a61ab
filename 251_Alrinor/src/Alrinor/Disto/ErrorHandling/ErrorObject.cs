using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.ErrorHandling
{
	/// <summary>
	/// Binds the SDK's ch/alrinor/sdk/ErrorHandling/ErrorObject, the error its listeners receive; the tree's
	/// binding lacked it while the listeners and the app's DistoManager (ErrorCode, ErrorMessage) name it.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/ErrorHandling/ErrorObject", DoNotGenerateAcw=true)]
	public class ErrorObject : global::Java.Lang.Object
	{
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/ErrorHandling/ErrorObject", typeof (ErrorObject));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected ErrorObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public virtual unsafe int ErrorCode {
			[Register ("getErrorCode", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getErrorCode.()I", this, null);
			}
		}

		public virtual unsafe string ErrorMessage {
			[Register ("getErrorMessage", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getErrorMessage.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
