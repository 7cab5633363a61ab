/*
 * Wraps the Java class ch/alrinor/sdk/commands/Command so managed code can call it, and lets
 * managed subclasses override its methods. Managed calls go out through the cached _members
 * lookup, keyed by Java method name plus JNI signature, and convert arguments and results between
 * .NET and JNI handles. Calls from Java into a managed override come through the static n_*
 * callbacks. Each callback is handed to the runtime by the Get*Handler method named in the
 * matching Register attribute. CommandInvoker gives the abstract class a concrete type, so a Java
 * instance can be wrapped without a managed subclass.
 */
using System;
using System.Collections.Generic;
using Java.Interop;
using Android.Runtime;

namespace Alrinor.Disto.Commands {

	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/Command", DoNotGenerateAcw=true)]
	public abstract class Command : global::Java.Lang.Object {

		/// <summary>
		/// Caches the JNI class, method and field lookups for the Java Command class. Every call
		/// below finds its target here by a "name.signature" key, for example
		/// "getPayload.()Ljava/lang/String;".
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/Command", typeof (Command));

		/// <summary>
		/// Raw JNI class handle of the Java Command class, read from the same cached peer type as
		/// ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// InvokeVirtual* calls compare the instance's runtime type with ThresholdType. On a match
		/// they make a normal virtual Java call; otherwise they call this class's Java
		/// implementation non-virtually. That keeps a managed override that calls base from looping
		/// back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. transfer decides whether this wrapper takes ownership of
		/// javaReference or leaves it with the caller.
		/// </summary>
		protected Command (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/constructor[@name='Command' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Command () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// "()V" selects the Java constructor that takes no arguments and returns void.
			const string __id = "()V";

			// A non-zero handle means a Java object is already attached to this wrapper, so
			// creating a second one here would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() passes the runtime type, so a managed subclass gets its own Java peer
			// class rather than the base "ch/alrinor/sdk/commands/Command".
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The handle must be set before FinishCreateInstance runs the Java constructor on it.
			// TransferLocalRef makes this wrapper own the local reference from
			// StartCreateInstance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Holds the callback delegate after its first creation, so every later handler request
		/// reuses one instance.
		/// </summary>
		static Delegate cb_getCommandValue;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CommandValue names this method as its handler. The runtime
		/// calls it to get the delegate that Java's getCommandValue invokes when a managed subclass
		/// overrides the property.
		/// </summary>
		static Delegate GetGetCommandValueHandler ()
		{
			if (cb_getCommandValue == null)
				cb_getCommandValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCommandValue);
			return cb_getCommandValue;
		}

		/// <summary>
		/// Finds the managed peer of the Java "this" without taking ownership, since that reference
		/// belongs to the Java caller. The result goes back as a new local reference.
		/// </summary>
		static IntPtr n_GetCommandValue (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CommandValue);
		}
#pragma warning restore 0169

		/// <summary>
		/// Java calls to this overload reach a managed override through the handler named in the
		/// third Register argument. The same applies to the string overload below.
		/// </summary>
		[Register ("preparePayload", "(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)V", "GetPreparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler")]
		public abstract void PreparePayload (Types.Commands p0, IList<string> p1);

		[Register ("preparePayload", "(Ljava/lang/String;)V", "GetPreparePayload_Ljava_lang_String_Handler")]
		public abstract void PreparePayload (string p0);

		public virtual unsafe Types.Commands CommandValue {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='getCommandValue' and count(parameter)=0]"
			[Register ("getCommandValue", "()Lch/alrinor/sdk/Types$Commands;", "GetGetCommandValueHandler")]
			get {
				// JNI signature "()Lch/alrinor/sdk/Types$Commands;" means no arguments and a
				// Types.Commands result.
				const string __id = "getCommandValue.()Lch/alrinor/sdk/Types$Commands;";
				// A virtual call, so an override in a Java or managed subclass is the one that
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper. A zero
				// handle yields null instead of a wrapper.
				return global::Java.Lang.Object.GetObject<Types.Commands> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same caching pattern as cb_getCommandValue, for the isUpdateCommand callback.
		/// </summary>
		static Delegate cb_isUpdateCommand;
#pragma warning disable 0169
		static Delegate GetIsUpdateCommandHandler ()
		{
			if (cb_isUpdateCommand == null)
				cb_isUpdateCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUpdateCommand);
			return cb_isUpdateCommand;
		}

		static bool n_IsUpdateCommand (IntPtr jnienv, IntPtr native__this)
		{
			// A primitive boolean needs no JNI reference, so the managed value is returned as is.
			return global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsUpdateCommand;
		}
#pragma warning restore 0169

		public virtual unsafe bool IsUpdateCommand {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='isUpdateCommand' and count(parameter)=0]"
			[Register ("isUpdateCommand", "()Z", "GetIsUpdateCommandHandler")]
			get {
				const string __id = "isUpdateCommand.()Z";
				// "()Z" is a primitive boolean result, so there is no handle to release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getPayload;
#pragma warning disable 0169
		static Delegate GetGetPayloadHandler ()
		{
			if (cb_getPayload == null)
				cb_getPayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPayload);
			return cb_getPayload;
		}

		static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
		{
			// Copies the managed string into a new Java string and returns it to the Java caller.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Payload);
		}
#pragma warning restore 0169

		public virtual unsafe string Payload {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='getPayload' and count(parameter)=0]"
			[Register ("getPayload", "()Ljava/lang/String;", "GetGetPayloadHandler")]
			get {
				const string __id = "getPayload.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java string into a .NET string and releases the local reference. A
				// zero handle gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getReceivedData;
#pragma warning disable 0169
		static Delegate GetGetReceivedDataHandler ()
		{
			if (cb_getReceivedData == null)
				cb_getReceivedData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReceivedData);
			return cb_getReceivedData;
		}

		static IntPtr n_GetReceivedData (IntPtr jnienv, IntPtr native__this)
		{
			// Returns the ReceivedData peer's Java object as a new local reference for the Java
			// caller.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ReceivedData);
		}
#pragma warning restore 0169

		public virtual unsafe ReceivedData ReceivedData {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='getReceivedData' and count(parameter)=0]"
			[Register ("getReceivedData", "()Lch/alrinor/sdk/commands/ReceivedData;", "GetGetReceivedDataHandler")]
			get {
				const string __id = "getReceivedData.()Lch/alrinor/sdk/commands/ReceivedData;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes ownership of the returned reference. A null Java result comes
				// back as null.
				return global::Java.Lang.Object.GetObject<ReceivedData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getResponseForCommand;
#pragma warning disable 0169
		static Delegate GetGetResponseForCommandHandler ()
		{
			if (cb_getResponseForCommand == null)
				cb_getResponseForCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetResponseForCommand);
			return cb_getResponseForCommand;
		}

		static IntPtr n_GetResponseForCommand (IntPtr jnienv, IntPtr native__this)
		{
			// Returns the Java handle of the managed override's Response as a new local reference.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResponseForCommand);
		}
#pragma warning restore 0169

		public virtual unsafe global::CH.Alrinor.Sdk.Commands.Response.Response ResponseForCommand {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='getResponseForCommand' and count(parameter)=0]"
			[Register ("getResponseForCommand", "()Lch/alrinor/sdk/commands/response/Response;", "GetGetResponseForCommandHandler")]
			get {
				const string __id = "getResponseForCommand.()Lch/alrinor/sdk/commands/response/Response;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Response type sits in the CH.Alrinor.Sdk.Commands.Response namespace, which
				// differs from the namespace of this class.
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getBytePayload;
#pragma warning disable 0169
		static Delegate GetGetBytePayloadHandler ()
		{
			if (cb_getBytePayload == null)
				cb_getBytePayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBytePayload);
			return cb_getBytePayload;
		}

		static IntPtr n_GetBytePayload (IntPtr jnienv, IntPtr native__this)
		{
			// NewArray copies the managed bytes into a new Java byte[], so later changes on the
			// Java side do not reach the managed array.
			return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetBytePayload ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='getBytePayload' and count(parameter)=0]"
		[Register ("getBytePayload", "()[B", "GetGetBytePayloadHandler")]
		public virtual unsafe byte[] GetBytePayload ()
		{
			const string __id = "getBytePayload.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// "()[B" is a Java byte array result. GetArray copies it into a new managed byte[] and
			// releases the local reference.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_hasCommandResponse;
#pragma warning disable 0169
		static Delegate GetHasCommandResponseHandler ()
		{
			if (cb_hasCommandResponse == null)
				cb_hasCommandResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_HasCommandResponse);
			return cb_hasCommandResponse;
		}

		/// <summary>
		/// The result is a boxed Java Boolean object rather than a primitive, so it goes back to
		/// Java as an object reference.
		/// </summary>
		static IntPtr n_HasCommandResponse (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HasCommandResponse ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='hasCommandResponse' and count(parameter)=0]"
		[Register ("hasCommandResponse", "()Ljava/lang/Boolean;", "GetHasCommandResponseHandler")]
		public virtual unsafe global::Java.Lang.Boolean HasCommandResponse ()
		{
			const string __id = "hasCommandResponse.()Ljava/lang/Boolean;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Unlike IsUpdateCommand, this can return null when the Java method returns null,
			// rather than false.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='isCommandCorrect' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("isCommandCorrect", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool IsCommandCorrect (string p0, string p1, string p2)
		{
			// A static Java method, so it is invoked through StaticMethods with no instance.
			const string __id = "isCommandCorrect.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
			// Each string becomes a Java local reference that must be deleted once the call
			// returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// The argument block lives on the stack only for this call, and its slots follow
				// the signature's parameter order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='isParameterCorrect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isParameterCorrect", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsParameterCorrect (string p0)
		{
			// Same pattern as IsCommandCorrect with a single string argument.
			const string __id = "isParameterCorrect.(Ljava/lang/String;)Z";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_preparePayload_arrayB;
#pragma warning disable 0169
		static Delegate GetPreparePayload_arrayBHandler ()
		{
			if (cb_preparePayload_arrayB == null)
				cb_preparePayload_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PreparePayload_arrayB);
			return cb_preparePayload_arrayB;
		}

		/// <summary>
		/// Java passes a byte[] to a managed override. The array is copied into managed memory, the
		/// override runs, and then the bytes are copied back into the same Java array. Any change
		/// the override makes is therefore visible to the Java caller.
		/// </summary>
		static void n_PreparePayload_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Command __this = global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the array reference with the Java caller, which is why only its
			// contents are copied back and the reference is never deleted here.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.PreparePayload (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='preparePayload' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("preparePayload", "([B)V", "GetPreparePayload_arrayBHandler")]
		public virtual unsafe void PreparePayload (byte[] p0)
		{
			const string __id = "preparePayload.([B)V";
			// NewArray copies p0 into a new Java array, which the Java method may change in place.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, the Java array's contents are copied back into p0 so the caller
				// sees what preparePayload wrote. With a null p0 there is nothing to copy back.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate cb_preparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetPreparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler ()
		{
			if (cb_preparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ == null)
				cb_preparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_PreparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_);
			return cb_preparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_;
		}

		/// <summary>
		/// Both arguments are wrapped without taking ownership of their references, because the
		/// Java caller still owns them.
		/// </summary>
		static void n_PreparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Command __this = global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Types.Commands p0 = global::Java.Lang.Object.GetObject<Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.PreparePayload (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_preparePayload_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPreparePayload_Ljava_lang_String_Handler ()
		{
			if (cb_preparePayload_Ljava_lang_String_ == null)
				cb_preparePayload_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PreparePayload_Ljava_lang_String_);
			return cb_preparePayload_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string to a .NET string before calling the managed override. The
		/// reference itself stays with the caller.
		/// </summary>
		static void n_PreparePayload_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Command __this = global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PreparePayload (p0);
		}
#pragma warning restore 0169

		static Delegate cb_setPayload_Ljava_lang_String_ZLjava_util_List_;
#pragma warning disable 0169
		static Delegate GetSetPayload_Ljava_lang_String_ZLjava_util_List_Handler ()
		{
			if (cb_setPayload_Ljava_lang_String_ZLjava_util_List_ == null)
				cb_setPayload_Ljava_lang_String_ZLjava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_SetPayload_Ljava_lang_String_ZLjava_util_List_);
			return cb_setPayload_Ljava_lang_String_ZLjava_util_List_;
		}

		/// <summary>
		/// The boolean arrives as a plain value, while the string and the list arrive as references
		/// to be converted.
		/// </summary>
		static void n_SetPayload_Ljava_lang_String_ZLjava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2)
		{
			Command __this = global::Java.Lang.Object.GetObject<Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> p2 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.SetPayload (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/method[@name='setPayload' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("setPayload", "(Ljava/lang/String;ZLjava/util/List;)V", "GetSetPayload_Ljava_lang_String_ZLjava_util_List_Handler")]
		public virtual unsafe void SetPayload (string p0, bool p1, IList<string> p2)
		{
			const string __id = "setPayload.(Ljava/lang/String;ZLjava/util/List;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Builds a Java list from p2 and returns it as a local reference, which is released in
			// the finally block.
			IntPtr native_p2 = JavaList<string>.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				// p1 goes to Java as a primitive boolean with no reference to manage.
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='Command']/field[@name='hasTerminator']"
		[Register ("hasTerminator")]
		public bool HasTerminator {
			get {
				// Reads the Java field directly, with no method call, so no override in a Java or
				// managed subclass can change what is returned. "hasTerminator.Z" is the field
				// name plus its JNI type, a boolean.
				return _members.InstanceFields.GetBooleanValue ("hasTerminator.Z", this);
			}
			set {
				// Writes straight into the Java object's field, so later Java code reading
				// hasTerminator sees the new value.
				_members.InstanceFields.SetValue ("hasTerminator.Z", this, value);
			}
		}

	}

	/// <summary>
	/// A concrete subtype of the abstract Command. It is used when a Java Command must be wrapped
	/// in managed code and no managed subclass exists, and it forwards the abstract methods to
	/// Java.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/Command", DoNotGenerateAcw=true)]
	internal class CommandInvoker : Command {

		/// <summary>
		/// "new" hides the base lookup cache, so the overridden JniPeerMembers and ThresholdType
		/// below resolve to CommandInvoker rather than Command.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/commands/Command", typeof (CommandInvoker));

		public CommandInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("preparePayload", "(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)V", "GetPreparePayload_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler")]
		public override unsafe void PreparePayload (Types.Commands p0, IList<string> p1)
		{
			// Key for the two-argument preparePayload: a Types.Commands object and a
			// java.util.List, returning void.
			const string __id = "preparePayload.(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)V";
			IntPtr native_p1 = JavaList<string>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// p0 already wraps a Java object, so its existing handle is passed and no
				// reference is created or deleted. A null p0 becomes a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Has no threshold check, since no managed base implementation exists to avoid
				// recursing into. The call always dispatches to the Java object's own
				// implementation.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("preparePayload", "(Ljava/lang/String;)V", "GetPreparePayload_Ljava_lang_String_Handler")]
		public override unsafe void PreparePayload (string p0)
		{
			// Key for the string overload of preparePayload, taking one String and returning void.
			const string __id = "preparePayload.(Ljava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only the string created for this call is released, and the release happens
				// whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
