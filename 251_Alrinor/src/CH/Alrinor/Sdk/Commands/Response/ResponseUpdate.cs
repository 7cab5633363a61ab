/*
 * Wraps a Java response class as a sealed managed peer that forwards each property read through
 * JNI to the Java instance. A shared static members table resolves the Java class and looks up
 * methods by name and signature. One constructor adopts an existing Java handle, and the other
 * creates a new Java object from a command value. The three getters call Java methods and convert
 * their results to a managed string, bool and int.
 */
using System;
using Android.Runtime;
using Java.Interop;
using static Alrinor.Disto.Types;

namespace CH.Alrinor.Sdk.Commands.Response {
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/response/ResponseUpdate", DoNotGenerateAcw=true)]
	public sealed class ResponseUpdate : global::CH.Alrinor.Sdk.Commands.Response.Response {

		/// <summary>
		/// The threshold properties and class_ref all read from this one table, so JNI calls
		/// resolve against this Java class rather than the base Response.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/response/ResponseUpdate", typeof (ResponseUpdate));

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
		/// The runtime uses this to wrap an existing Java reference, and transfer says whether this
		/// peer takes ownership of the handle.
		/// </summary>
		internal ResponseUpdate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='ResponseUpdate']/constructor[@name='ResponseUpdate' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Types.Commands']]"
		[Register (".ctor", "(Lch/alrinor/sdk/Types$Commands;)V", "")]
		public unsafe ResponseUpdate (global::Alrinor.Disto.Types.Commands p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already bound a handle, no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null command is passed to Java as a null reference.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lch/alrinor/sdk/Types$Commands;)V", GetType (), __args);
			// The peer takes the new local reference between allocation and the constructor call,
			// so the managed object is bound before FinishCreateInstance runs the Java
			// constructor.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lch/alrinor/sdk/Types$Commands;)V", this, __args);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='ResponseUpdate']/method[@name='getDataString' and count(parameter)=0]"
		public unsafe string DataString {
			[Register ("getDataString", "()Ljava/lang/String;", "GetGetDataStringHandler")]
			get {
				const string __id = "getDataString.()Ljava/lang/String;";
				
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets the conversion release the local reference returned by the
				// call.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='ResponseUpdate']/method[@name='isCallSuccessful' and count(parameter)=0]"
		public unsafe bool IsCallSuccessful {
			[Register ("isCallSuccessful", "()Z", "GetIsCallSuccessfulHandler")]
			get {
				const string __id = "isCallSuccessful.()Z";
				
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='ResponseUpdate']/method[@name='getIsUpdateMode' and count(parameter)=0]"
		public unsafe int IsUpdateMode {
			[Register ("getIsUpdateMode", "()I", "GetGetIsUpdateModeHandler")]
			get {
				const string __id = "getIsUpdateMode.()I";
				
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

	}
}
