/*
 * Wraps the Java class ch/alrinor/sdk/commands/ReceivedData, which holds a dataPacket field and
 * exposes Java methods that take received data. A caller creates one with the public constructor.
 * It then passes a string and bytes to ParseBleReceivedData or ParseYetiReceivedData, each
 * returning an ErrorObject, a string to ParseReceivedWifiData, or bytes to SetLiveImagePacket. The
 * field can be read or written through DataPacket. Each call goes through the _members table;
 * arguments become JNI local references that are freed in finally blocks, and byte arrays are
 * copied back after the call.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands
{
	/// <summary>
	/// Sealed, so no managed subclass can override its members; the Register name ties it to the
	/// existing Java class.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedData", DoNotGenerateAcw=true)]
	public sealed class ReceivedData : global::Java.Lang.Object
	{
		/// <summary>
		/// Maps to the Java field dataPacket rather than a getter, so reads and writes go straight
		/// to the field.
		/// </summary>
		[global::Android.Runtime.Register ("dataPacket")]
		public global::Alrinor.Disto.Commands.ReceivedDataPacket DataPacket {
			get {
				// GetObjectValue reads the field as a local reference and GetObject wraps it as a
				// ReceivedDataPacket, taking over that reference; a null field yields null.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedDataPacket> (_members.InstanceFields.GetObjectValue ("dataPacket.Lch/alrinor/sdk/commands/ReceivedDataPacket;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle gives a local reference to the value's Java object, and a null
				// value gives a null handle, which clears the field. The field keeps its own
				// reference, so the local one is freed in finally even if SetValue throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("dataPacket.Lch/alrinor/sdk/commands/ReceivedDataPacket;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedData", typeof (ReceivedData));

		/// <summary>
		/// Used when wrapping a Java ReceivedData that already exists; being internal, outside code
		/// uses the public constructor instead.
		/// </summary>
		internal ReceivedData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ReceivedData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have bound a Java object, for example when Java
			// created this instance; then no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance creates the Java object, SetHandle makes this wrapper own the
			// returned local reference, and FinishCreateInstance completes construction; the three
			// calls must stay in this order.
			JniObjectReference result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public unsafe string CommandStr {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedData']/method[@name='getCommandStr' and count(parameter)=0]"
			[Register ("getCommandStr", "()Ljava/lang/String;", "GetGetCommandStrHandler")]
			get {
				// Calls Java getCommandStr() and converts the result; a Java null gives null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getCommandStr.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedData']/method[@name='parseBleReceivedData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("parseBleReceivedData", "(Ljava/lang/String;[B)Lch/alrinor/sdk/ErrorHandling/ErrorObject;", "")]
		public unsafe global::Alrinor.Disto.ErrorHandling.ErrorObject ParseBleReceivedData (string p0, byte[] p1)
		{
			// NewString and NewArray make Java copies of the arguments; a null argument gives a
			// null handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				// Arguments sit in a stack buffer of two JniArgumentValue slots, one per Java
				// parameter, in the order of the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("parseBleReceivedData.(Ljava/lang/String;[B)Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this, __args);
				// The ErrorObject wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// CopyArray writes the Java array back into p1, so any bytes Java changed are
				// visible to the caller; with a null p1 no array was made, so there is nothing to
				// copy or free.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedData']/method[@name='parseReceivedWifiData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("parseReceivedWifiData", "(Ljava/lang/String;)V", "")]
		public unsafe void ParseReceivedWifiData (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("parseReceivedWifiData.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedData']/method[@name='parseYetiReceivedData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("parseYetiReceivedData", "(Ljava/lang/String;[B)Lch/alrinor/sdk/ErrorHandling/ErrorObject;", "")]
		public unsafe global::Alrinor.Disto.ErrorHandling.ErrorObject ParseYetiReceivedData (string p0, byte[] p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Same argument handling as ParseBleReceivedData; only the Java method called
				// differs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("parseYetiReceivedData.(Ljava/lang/String;[B)Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedData']/method[@name='setLiveImagePacket' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setLiveImagePacket", "([B)V", "")]
		public unsafe void SetLiveImagePacket (byte[] p0)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setLiveImagePacket.([B)V", this, __args);
			} finally {
				// Java's changes to the array are copied back into p0 before the reference is
				// freed; a null p0 skips both steps.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

	}
}
#pragma warning restore 1591
