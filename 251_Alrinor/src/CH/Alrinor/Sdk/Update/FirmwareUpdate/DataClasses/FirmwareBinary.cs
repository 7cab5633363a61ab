/*
 * Wraps a Java FirmwareBinary object so managed code can build one from an int, a string, an int
 * and a byte array, and read it back through Command, Offset, OrderNumber, GetData and the Data
 * field. Every member reaches Java through the shared _members table, whose keys have the form
 * name.signature. Command, Offset, OrderNumber and GetData call the Java getters virtually. Data
 * reads and writes the Java field directly, so an override of GetData does not change what Data
 * returns. Each getter also has a static handler that routes Java calls on a managed subclass to
 * the managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses {

	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareBinary", DoNotGenerateAcw=true)]
	public class FirmwareBinary : global::Java.Lang.Object {

		/// <summary>
		/// Peer-member table bound to the Java class name; every field access, method call and
		/// constructor below looks up its JNI ID through it, so the class string must match the
		/// Java class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareBinary", typeof (FirmwareBinary));

		/// <summary>
		/// Raw JNI handle of the bound Java class, taken from the same peer table as
		/// ThresholdClass.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the bound Java class and managed type to the
		/// Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// given JNI reference or leaves it with the caller.
		/// </summary>
		protected FirmwareBinary (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/field[@name='data']"
		[Register ("data")]
		public global::System.Collections.Generic.IList<byte> Data {
			// Reads the Java field data, of type byte[] (signature [B), without calling any Java
			// method; TransferLocalRef hands the field read's local reference to the JavaArray
			// wrapper instead of releasing it here.
			get {
				const string __id = "data.[B";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "data.[B";

				// The managed list becomes a new local Java array; the finally releases that local
				// reference even when SetValue throws, while the field keeps its own reference to
				// the stored array.
				IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/constructor[@name='FirmwareBinary' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='byte[]']]"
		[global::Android.Runtime.Register (".ctor", "(ILjava/lang/String;I[B)V", "")]
		public unsafe FirmwareBinary (int p0, string p1, int p2, byte[] p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already attached to this object, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java string and array are local references made before the call; the finally
			// below releases them.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			const string __id = "(ILjava/lang/String;I[B)V";
			try {
				// The four slots follow the signature (ILjava/lang/String;I[B)V in order: int p0,
				// String p1, int p2, byte[] p3.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				// StartCreateInstance yields the new Java object, and SetHandle makes this wrapper
				// own its local reference. FinishCreateInstance then completes construction with
				// the same signature and arguments.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				// Only for a non-null p3, the Java array's contents are copied back into p3, so
				// any change the Java constructor made to the array reaches the caller, and then
				// the local array reference is released.
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Cached delegate for the getCommand handler, created on first request by
		/// GetGetCommandHandler and reused afterwards.
		/// </summary>
		static Delegate cb_getCommand;
#pragma warning restore 0169

		/// <summary>
		/// Named by the Register attribute on Command; returns the cached delegate, building it
		/// from n_GetCommand the first time.
		/// </summary>
		static Delegate GetGetCommandHandler ()
		{
			if (cb_getCommand == null)
				cb_getCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCommand);
			return cb_getCommand;
		}

		/// <summary>
		/// Runs when Java calls getCommand on a managed subclass. It finds the managed peer for
		/// native__this without taking over Java's reference, calls the virtual Command, and
		/// returns the result as a new local Java string.
		/// </summary>
		static IntPtr n_GetCommand (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewString (__this.Command);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/method[@name='getCommand' and count(parameter)=0]"
		public virtual unsafe string Command {
			[global::Android.Runtime.Register ("getCommand", "()Ljava/lang/String;", "GetGetCommandHandler")]
			get {
				const string __id = "getCommand.()Ljava/lang/String;";
			
				// Calls Java getCommand virtually; because of TransferLocalRef, GetString converts
				// the returned Java string and also releases its local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		static Delegate cb_getOffset;
#pragma warning restore 0169

		static Delegate GetGetOffsetHandler ()
		{
			if (cb_getOffset == null)
				cb_getOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOffset);
			return cb_getOffset;
		}

		/// <summary>
		/// Same pattern as n_GetCommand, but an int needs no JNI conversion, so the managed Offset
		/// is returned as is.
		/// </summary>
		static int n_GetOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Offset;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/method[@name='getOffset' and count(parameter)=0]"
		public virtual unsafe int Offset {
			[global::Android.Runtime.Register ("getOffset", "()I", "GetGetOffsetHandler")]
			get {
				const string __id = "getOffset.()I";
			
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

#pragma warning disable 0169
		static Delegate cb_getOrderNumber;
#pragma warning restore 0169

		static Delegate GetGetOrderNumberHandler ()
		{
			if (cb_getOrderNumber == null)
				cb_getOrderNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOrderNumber);
			return cb_getOrderNumber;
		}

		/// <summary>
		/// Forwards Java's getOrderNumber call to the managed OrderNumber, in the same way that
		/// n_GetOffset forwards to Offset.
		/// </summary>
		static int n_GetOrderNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OrderNumber;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/method[@name='getOrderNumber' and count(parameter)=0]"
		public virtual unsafe int OrderNumber {
			[global::Android.Runtime.Register ("getOrderNumber", "()I", "GetGetOrderNumberHandler")]
			get {
				const string __id = "getOrderNumber.()I";
			
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

#pragma warning disable 0169
		static Delegate cb_getData;
#pragma warning restore 0169

		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetData);
			return cb_getData;
		}

		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed byte[] from GetData is copied into a new Java array, and its local
			// reference goes back to the Java caller.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetData ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.update.FirmwareUpdate.DataClasses']/class[@name='FirmwareBinary']/method[@name='getData' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getData", "()[B", "GetGetDataHandler")]
		public virtual unsafe byte[] GetData ()
		{
			const string __id = "getData.()[B";
			
			// Calls Java getData virtually. GetArray then copies the returned Java byte[] into a
			// new managed byte[] and releases the local reference.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

	}
}
