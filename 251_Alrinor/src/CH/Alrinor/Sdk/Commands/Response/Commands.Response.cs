/*
 * Wraps the Java Response class as a managed Java.Lang.Object subclass, so C# code can read a
 * command, an error object and a list of received data, and can pass many values into the Java
 * object: floats, shorts, ints, strings, a byte array, a Boolean and MeasuredValue objects. Calls
 * run in two directions. Each public virtual member packs its arguments into a stack-allocated
 * JniArgumentValue array and asks the shared static _members table to invoke the Java method named
 * by a "name.signature" key. Each static n_ method is the entry point Java uses to reach a managed
 * override, and the runtime finds it through the connector method named in that member's Register
 * attribute. The only shared state is _members and the per-method static delegate fields, each
 * filled on first request and then reused. An instance needs a Java handle before any member runs:
 * the public constructor creates the Java object, and the protected one adopts an existing
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Commands.Response {

	// Metadata.xml XPath class reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']"
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/response/Response", DoNotGenerateAcw=true)]
	public class Response : global::Java.Lang.Object {

		/// <summary>
		/// Holds the JNI lookup for the Java Response class and caches method IDs under the __id
		/// keys used below. Every member of this class goes through it. It is static, so one lookup
		/// serves all instances.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/response/Response", typeof (Response));

		/// <summary>
		/// Raw JNI handle of the Java class, read through _members, for code that needs the class
		/// reference itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Tells the Java.Interop runtime which member table describes this type, so base-class
		/// machinery resolves methods against the Java Response class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class this wrapper is bound to. The runtime compares an instance's
		/// actual type against it to choose between virtual and non-virtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: Response's own Type, taken from _members.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java Response reference already exists, for example one returned by a Java
		/// method. transfer says whether this wrapper takes over that JNI reference or leaves it
		/// with the caller.
		/// </summary>
		protected Response (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/constructor[@name='Response' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Types.Commands']]"
		[Register (".ctor", "(Lch/alrinor/sdk/Types$Commands;)V", "")]
		public unsafe Response (global::Alrinor.Disto.Types.Commands p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached to this instance, a second Java object must not
			// be created, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// JNI constructor signature: one parameter of the nested Java type Types$Commands,
			// void return.
			const string __id = "(Lch/alrinor/sdk/Types$Commands;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null command goes to Java as a null reference (IntPtr.Zero); otherwise the Java
			// object behind the wrapper is passed by its handle.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Passing GetType() rather than typeof(Response) lets a managed subclass get an
			// instance of its own Java counterpart class instead of a plain Response.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// The local reference from the start step is handed to this object, which becomes its
			// owner. This must happen before the finish step, so that Java code run by the
			// constructor can already find the managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction on the Java side with the same signature and argument, now
			// that the handle is attached.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getCommand callback; it stays null until the
		/// connector below is first asked for it.
		/// </summary>
		static Delegate cb_getCommand;
#pragma warning disable 0169
		/// <summary>
		/// Connector named as the third argument of getCommand's Register attribute. The runtime
		/// calls it to get the delegate it binds to the Java native method when a managed subclass
		/// overrides Command.
		/// </summary>
		static Delegate GetGetCommandHandler ()
		{
			// Builds the delegate once. JNINativeWrapper.CreateDelegate wraps n_GetCommand with
			// the runtime's exception handling for calls that arrive from Java.
			if (cb_getCommand == null)
				cb_getCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCommand);
			return cb_getCommand;
		}

		/// <summary>
		/// Entry point for Java calling getCommand on an object with a managed peer. jnienv is the
		/// calling thread's JNI environment and native__this is the Java object.
		/// </summary>
		static IntPtr n_GetCommand (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the reference to this belongs to the Java caller's frame, so the
			// wrapper must not release it.
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Commands value goes back to Java as a new local reference, which the JNI
			// caller owns after return.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Command);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setCommand callback, built on first use by the connector below.
		/// </summary>
		static Delegate cb_setCommand_Lch_alrinor_sdk_Types_Commands_;
#pragma warning disable 0169
		/// <summary>
		/// The connector name in the setter's Register attribute points here; the delegate type
		/// takes three handles: environment, this, argument.
		/// </summary>
		static Delegate GetSetCommand_Lch_alrinor_sdk_Types_Commands_Handler ()
		{
			if (cb_setCommand_Lch_alrinor_sdk_Types_Commands_ == null)
				cb_setCommand_Lch_alrinor_sdk_Types_Commands_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCommand_Lch_alrinor_sdk_Types_Commands_);
			return cb_setCommand_Lch_alrinor_sdk_Types_Commands_;
		}

		/// <summary>
		/// Receives raw Java arguments. native_p0 is the Commands reference, wrapped without taking
		/// ownership for the same reason as native__this.
		/// </summary>
		static void n_SetCommand_Lch_alrinor_sdk_Types_Commands_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Types.Commands p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property reaches a managed override when one exists.
			// Without an override, the setter calls back into Java non-virtually, so the round
			// trip ends in the Java implementation instead of recursing.
			__this.Command = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps the Java getter and setter pair onto one C# property. Each accessor carries its own
		/// Register attribute, so a Java call to either method can reach an override of the
		/// matching accessor.
		/// </summary>
		public virtual unsafe global::Alrinor.Disto.Types.Commands Command {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='getCommand' and count(parameter)=0]"
			[Register ("getCommand", "()Lch/alrinor/sdk/Types$Commands;", "GetGetCommandHandler")]
			get {
				// Key = Java method name plus JNI signature: no parameters, returns the nested
				// Types$Commands class.
				const string __id = "getCommand.()Lch/alrinor/sdk/Types$Commands;";
				// A null argument pointer means a call with no arguments; the result comes back as
				// a local JNI reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands that local reference to the conversion, which releases
				// it, so each call leaves no JNI reference behind.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Types.Commands> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setCommand' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Types.Commands']]"
			[Register ("setCommand", "(Lch/alrinor/sdk/Types$Commands;)V", "GetSetCommand_Lch_alrinor_sdk_Types_Commands_Handler")]
			set {
				// Signature: one Types$Commands parameter, void return.
				const string __id = "setCommand.(Lch/alrinor/sdk/Types$Commands;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// value is the setter's implicit argument; null becomes a Java null reference.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// When this object is exactly a Response, the Java call is virtual. For a managed
				// subclass, the runtime calls Response's own setCommand non-virtually, so a C#
				// override that calls base.Command = x reaches Java rather than itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getError, filled lazily in the same way as the getCommand cache.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// Can return the same delegate to every caller, because n_GetError is static and carries
		/// no per-instance state.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			// The Func shape (IntPtr, IntPtr) -> IntPtr matches a JNI method that takes only this
			// and returns an object reference.
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Called from Java as getError on an object whose managed type overrides Error.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up or creates the managed peer for the Java object without taking over its
			// reference.
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Error's current value is handed back as a fresh local reference owned by the JNI
			// caller.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Error);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setError; the field name embeds the ErrorObject parameter type so it
		/// does not clash with other overloads.
		/// </summary>
		static Delegate cb_setError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by setError's Register attribute.
		/// </summary>
		static Delegate GetSetError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler ()
		{
			// Creates the wrapper delegate only on the first request; later requests reuse it.
			if (cb_setError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ == null)
				cb_setError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_);
			return cb_setError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_;
		}

		/// <summary>
		/// The incoming ErrorObject reference is wrapped without ownership, because the Java caller
		/// still holds it.
		/// </summary>
		static void n_SetError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.ErrorHandling.ErrorObject p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual property, so a subclass override of the Error setter runs.
			__this.Error = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Pairs getError and setError; the Java type is ErrorObject, in a nested ErrorHandling
		/// package.
		/// </summary>
		public virtual unsafe global::Alrinor.Disto.ErrorHandling.ErrorObject Error {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='getError' and count(parameter)=0]"
			[Register ("getError", "()Lch/alrinor/sdk/ErrorHandling/ErrorObject;", "GetGetErrorHandler")]
			get {
				// Signature: no parameters, returns ErrorObject.
				const string __id = "getError.()Lch/alrinor/sdk/ErrorHandling/ErrorObject;";
				// Virtual Java call on this object's handle; the result is a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned local reference becomes a managed ErrorObject, and the conversion
				// releases the reference.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setError' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.ErrorHandling.ErrorObject']]"
			[Register ("setError", "(Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V", "GetSetError_Lch_alrinor_sdk_ErrorHandling_ErrorObject_Handler")]
			set {
				// Signature: one ErrorObject parameter, void return.
				const string __id = "setError.(Lch/alrinor/sdk/ErrorHandling/ErrorObject;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent as a Java null reference; otherwise the handle of the
				// ErrorObject wrapper is sent.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// InvokeVirtualVoidMethod discards nothing, since the Java method returns void; a
				// Java exception surfaces here as a managed exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getReceivedData, the one list-returning member in this class.
		/// </summary>
		static Delegate cb_getReceivedData;
#pragma warning disable 0169
		/// <summary>
		/// Connector for getReceivedData, named in the getter's Register attribute.
		/// </summary>
		static Delegate GetGetReceivedDataHandler ()
		{
			if (cb_getReceivedData == null)
				cb_getReceivedData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReceivedData);
			return cb_getReceivedData;
		}

		/// <summary>
		/// Java calling getReceivedData on a managed subclass lands here.
		/// </summary>
		static IntPtr n_GetReceivedData (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList<ReceivedData>.ToLocalJniHandle turns the managed IList into a
			// java.util.List local reference, because Java's getReceivedData must return that
			// interface type.
			return global::Android.Runtime.JavaList<global::Alrinor.Disto.Commands.ReceivedData>.ToLocalJniHandle (__this.ReceivedData);
		}
#pragma warning restore 0169

		/// <summary>
		/// Only a getter is bound, so no setter or set callback exists. AddReceivedData is the
		/// separate call that passes ReceivedData items to Java.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Alrinor.Disto.Commands.ReceivedData> ReceivedData {
			[Register ("getReceivedData", "()Ljava/util/List;", "GetGetReceivedDataHandler")]
			get {
				// The JNI signature erases the element type: getReceivedData returns a raw
				// java.util.List, and the ReceivedData element type comes only from the managed
				// declaration.
				const string __id = "getReceivedData.()Ljava/util/List;";
				// Returns a local reference to the Java list.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle takes ownership of the returned local reference and presents the
				// Java list as IList<ReceivedData>.
				return global::Android.Runtime.JavaList<global::Alrinor.Disto.Commands.ReceivedData>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the addReceivedData callback.
		/// </summary>
		static Delegate cb_addReceivedData_Lch_alrinor_sdk_commands_ReceivedData_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in AddReceivedData's Register attribute.
		/// </summary>
		static Delegate GetAddReceivedData_Lch_alrinor_sdk_commands_ReceivedData_Handler ()
		{
			// The Action shape has three handles: environment, this, and the ReceivedData
			// reference; nothing is returned.
			if (cb_addReceivedData_Lch_alrinor_sdk_commands_ReceivedData_ == null)
				cb_addReceivedData_Lch_alrinor_sdk_commands_ReceivedData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddReceivedData_Lch_alrinor_sdk_commands_ReceivedData_);
			return cb_addReceivedData_Lch_alrinor_sdk_commands_ReceivedData_;
		}

		/// <summary>
		/// Java-to-managed path for addReceivedData: the ReceivedData argument is wrapped and
		/// passed to the virtual method.
		/// </summary>
		static void n_AddReceivedData_Lch_alrinor_sdk_commands_ReceivedData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The wrapper for the item does not own its reference; the Java caller keeps it.
			global::Alrinor.Disto.Commands.ReceivedData p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedData> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override in a managed subclass receives the item.
			__this.AddReceivedData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='addReceivedData' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.ReceivedData']]"
		[Register ("addReceivedData", "(Lch/alrinor/sdk/commands/ReceivedData;)V", "GetAddReceivedData_Lch_alrinor_sdk_commands_ReceivedData_Handler")]
		public virtual unsafe void AddReceivedData (global::Alrinor.Disto.Commands.ReceivedData p0)
		{
			// Signature: one ReceivedData parameter from the commands package, void return.
			const string __id = "addReceivedData.(Lch/alrinor/sdk/commands/ReceivedData;)V";
			// A one-slot array on the stack: the single argument needs no heap allocation and
			// lives only for this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null item passes through as a Java null; no check is made here.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes addReceivedData on this object; a subclass instance gets the non-virtual
			// Response implementation.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for setAccelerationSensitivity, whose Java parameter is a short.
		/// </summary>
		static Delegate cb_setAccelerationSensitivity_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload, named in the method's Register attribute.
		/// </summary>
		static Delegate GetSetAccelerationSensitivity_SHandler ()
		{
			// The delegate type Action<IntPtr, IntPtr, short> must match the JNI signature (S)V:
			// environment, this, a 16-bit short, no return.
			if (cb_setAccelerationSensitivity_S == null)
				cb_setAccelerationSensitivity_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetAccelerationSensitivity_S);
			return cb_setAccelerationSensitivity_S;
		}

		/// <summary>
		/// Primitive arguments arrive by value and need no wrapping or reference handling, unlike
		/// object parameters.
		/// </summary>
		static void n_SetAccelerationSensitivity_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes the Java call to the virtual method, so a managed override sees the short
			// unchanged.
			__this.SetAccelerationSensitivity (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAccelerationSensitivity' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setAccelerationSensitivity", "(S)V", "GetSetAccelerationSensitivity_SHandler")]
		public virtual unsafe void SetAccelerationSensitivity (short p0)
		{
			// S in (S)V is JNI's code for short; the C# short is passed as-is to Java's 16-bit
			// short.
			const string __id = "setAccelerationSensitivity.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// C# short and Java short share the range -32768 to 32767, so no conversion happens
			// here. A caller converting from int must cast, and (short)40000 in unchecked code
			// wraps to -25536.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setAcceleration_X has two Java overloads, one taking a MeasuredValue and one a short,
		/// and each needs its own delegate cache and callback.
		/// </summary>
		static Delegate cb_setAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload; its name carries the JNI parameter type so it
		/// differs from the short overload's connector.
		/// </summary>
		static Delegate GetSetAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Callback for the MeasuredValue overload: the argument is wrapped without ownership
		/// before being passed on.
		/// </summary>
		static void n_SetAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// C# overload resolution on the MeasuredValue argument picks the matching managed
			// overload.
			__this.SetAcceleration_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_X' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAcceleration_X", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAcceleration_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAcceleration_X (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// This signature selects the MeasuredValue overload on the Java side; JNI resolves
			// methods by name and signature together, not by name alone.
			const string __id = "setAcceleration_X.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetAcceleration_X(null) binds to this overload in C#, because null cannot convert to
			// short, and reaches Java as a null MeasuredValue.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Java dispatch follows the same virtual or non-virtual rule as every other member
			// here.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the short overload of setAcceleration_X.
		/// </summary>
		static Delegate cb_setAcceleration_X_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the (S)V overload.
		/// </summary>
		static Delegate GetSetAcceleration_X_SHandler ()
		{
			// The short in Action<IntPtr, IntPtr, short> lines up with S in the signature.
			if (cb_setAcceleration_X_S == null)
				cb_setAcceleration_X_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetAcceleration_X_S);
			return cb_setAcceleration_X_S;
		}

		/// <summary>
		/// Entry from Java for setAcceleration_X(short).
		/// </summary>
		static void n_SetAcceleration_X_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The short argument routes this call to the short version, the same overload Java
			// called.
			__this.SetAcceleration_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_X' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setAcceleration_X", "(S)V", "GetSetAcceleration_X_SHandler")]
		public virtual unsafe void SetAcceleration_X (short p0)
		{
			// SetAcceleration_X(5) with a constant picks this overload, because the constant 5
			// converts implicitly to short. An int-typed variable would need an explicit cast.
			const string __id = "setAcceleration_X.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The short is stored straight into the argument slot.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Y-axis counterpart of the setAcceleration_X pair: again one MeasuredValue overload and
		/// one short overload.
		/// </summary>
		static Delegate cb_setAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAcceleration_Y with a MeasuredValue.
		/// </summary>
		static Delegate GetSetAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Java passes the MeasuredValue reference; it is wrapped, not taken over.
		/// </summary>
		static void n_SetAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual MeasuredValue overload.
			__this.SetAcceleration_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_Y' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAcceleration_Y", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAcceleration_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAcceleration_Y (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Signature picks the MeasuredValue overload of setAcceleration_Y.
			const string __id = "setAcceleration_Y.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null becomes a Java null; otherwise the wrapper's handle is sent.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAcceleration_Y's short overload.
		/// </summary>
		static Delegate cb_setAcceleration_Y_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload, named in its Register attribute.
		/// </summary>
		static Delegate GetSetAcceleration_Y_SHandler ()
		{
			if (cb_setAcceleration_Y_S == null)
				cb_setAcceleration_Y_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetAcceleration_Y_S);
			return cb_setAcceleration_Y_S;
		}

		/// <summary>
		/// A short from Java arrives directly as a C# short.
		/// </summary>
		static void n_SetAcceleration_Y_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reaches the short overload of the virtual method.
			__this.SetAcceleration_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_Y' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setAcceleration_Y", "(S)V", "GetSetAcceleration_Y_SHandler")]
		public virtual unsafe void SetAcceleration_Y (short p0)
		{
			// (S)V: one short, void return.
			const string __id = "setAcceleration_Y.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A variable of type int must be cast, for example (short)count, to call this
			// overload.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Z-axis member of the acceleration setters, again with MeasuredValue and short overloads.
		/// </summary>
		static Delegate cb_setAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAcceleration_Z(MeasuredValue).
		/// </summary>
		static Delegate GetSetAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Callback wraps the incoming MeasuredValue without ownership.
		/// </summary>
		static void n_SetAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload, which a subclass may override.
			__this.SetAcceleration_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_Z' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAcceleration_Z", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAcceleration_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAcceleration_Z (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Signature: one MeasuredValue parameter, void return.
			const string __id = "setAcceleration_Z.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetAcceleration_Z(null) resolves here, since null has no short conversion.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAcceleration_Z(short).
		/// </summary>
		static Delegate cb_setAcceleration_Z_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetAcceleration_Z_SHandler ()
		{
			if (cb_setAcceleration_Z_S == null)
				cb_setAcceleration_Z_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetAcceleration_Z_S);
			return cb_setAcceleration_Z_S;
		}

		/// <summary>
		/// Java short argument arrives by value.
		/// </summary>
		static void n_SetAcceleration_Z_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed overload chosen by the short type.
			__this.SetAcceleration_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAcceleration_Z' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setAcceleration_Z", "(S)V", "GetSetAcceleration_Z_SHandler")]
		public virtual unsafe void SetAcceleration_Z (short p0)
		{
			// (S)V again; the Java overload is picked by this exact signature.
			const string __id = "setAcceleration_Z.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Value range is -32768 to 32767 on both sides.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setAngleDirection has three Java overloads (MeasuredValue, float, and float plus short),
		/// each with its own cache, connector and callback.
		/// </summary>
		static Delegate cb_setAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload of setAngleDirection.
		/// </summary>
		static Delegate GetSetAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue argument without owning it, then forwards.
		/// </summary>
		static void n_SetAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload of the virtual method.
			__this.SetAngleDirection (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleDirection' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAngleDirection", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAngleDirection_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAngleDirection (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Signature selects the MeasuredValue overload; the two primitive overloads use (F)V
			// and (FS)V.
			const string __id = "setAngleDirection.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetAngleDirection(null) binds here; neither primitive overload accepts null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the single-float overload.
		/// </summary>
		static Delegate cb_setAngleDirection_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAngleDirection(float).
		/// </summary>
		static Delegate GetSetAngleDirection_FHandler ()
		{
			// Action<IntPtr, IntPtr, float> matches (F)V; the float reaches the callback as a
			// 32-bit value.
			if (cb_setAngleDirection_F == null)
				cb_setAngleDirection_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetAngleDirection_F);
			return cb_setAngleDirection_F;
		}

		/// <summary>
		/// Java float arrives directly as a C# float.
		/// </summary>
		static void n_SetAngleDirection_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// With one float argument, the single-float overload is chosen.
			__this.SetAngleDirection (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleDirection' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setAngleDirection", "(F)V", "GetSetAngleDirection_FHandler")]
		public virtual unsafe void SetAngleDirection (float p0)
		{
			// F in (F)V is JNI's code for float. C# float and Java float are both 32-bit IEEE 754
			// values, so the value crosses unchanged.
			const string __id = "setAngleDirection.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetAngleDirection(1) resolves here: the int 1 converts implicitly to float but not
			// to MeasuredValue, and the two-argument overload needs two values.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the two-argument overload (FS)V.
		/// </summary>
		static Delegate cb_setAngleDirection_FS;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float-and-short overload.
		/// </summary>
		static Delegate GetSetAngleDirection_FSHandler ()
		{
			// The delegate's parameter list (IntPtr, IntPtr, float, short) must keep the Java
			// parameter order.
			if (cb_setAngleDirection_FS == null)
				cb_setAngleDirection_FS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, short>) n_SetAngleDirection_FS);
			return cb_setAngleDirection_FS;
		}

		/// <summary>
		/// Both primitives arrive by value in Java parameter order: the float first, the short
		/// second.
		/// </summary>
		static void n_SetAngleDirection_FS (IntPtr jnienv, IntPtr native__this, float p0, short p1)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards both values to the two-argument virtual overload.
			__this.SetAngleDirection (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleDirection' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='short']]"
		[Register ("setAngleDirection", "(FS)V", "GetSetAngleDirection_FSHandler")]
		public virtual unsafe void SetAngleDirection (float p0, short p1)
		{
			// (FS)V lists the parameters in order: float, then short; void return.
			const string __id = "setAngleDirection.(FS)V";
			// Two slots, one per argument. Slot order must follow the signature, or Java would
			// read each value in the wrong position.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// SetAngleDirection(2.5f, 3) puts 2.5f in slot 0 and the constant 3, converted to
			// short, in slot 1.
			__args [1] = new JniArgumentValue (p1);
			// One JNI call carries both arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setAngleHorizontal_Hz has the same three overloads as setAngleDirection: MeasuredValue,
		/// float, and float plus short.
		/// </summary>
		static Delegate cb_setAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAngleHorizontal_Hz(MeasuredValue).
		/// </summary>
		static Delegate GetSetAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// The incoming MeasuredValue is wrapped without ownership and passed to the virtual
		/// overload.
		/// </summary>
		static void n_SetAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAngleHorizontal_Hz (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleHorizontal_Hz' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAngleHorizontal_Hz", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAngleHorizontal_Hz_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAngleHorizontal_Hz (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Signature for the object overload of setAngleHorizontal_Hz.
			const string __id = "setAngleHorizontal_Hz.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to a Java null reference.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAngleHorizontal_Hz(float).
		/// </summary>
		static Delegate cb_setAngleHorizontal_Hz_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the single-float overload.
		/// </summary>
		static Delegate GetSetAngleHorizontal_Hz_FHandler ()
		{
			if (cb_setAngleHorizontal_Hz_F == null)
				cb_setAngleHorizontal_Hz_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetAngleHorizontal_Hz_F);
			return cb_setAngleHorizontal_Hz_F;
		}

		/// <summary>
		/// Java's float argument arrives directly.
		/// </summary>
		static void n_SetAngleHorizontal_Hz_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A single float selects the float overload.
			__this.SetAngleHorizontal_Hz (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleHorizontal_Hz' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setAngleHorizontal_Hz", "(F)V", "GetSetAngleHorizontal_Hz_FHandler")]
		public virtual unsafe void SetAngleHorizontal_Hz (float p0)
		{
			// (F)V: one float, void return.
			const string __id = "setAngleHorizontal_Hz.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A double such as 1.23456789 must be cast to float first, which keeps about seven
			// significant digits (1.2345679).
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAngleHorizontal_Hz(float, short).
		/// </summary>
		static Delegate cb_setAngleHorizontal_Hz_FS;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument overload.
		/// </summary>
		static Delegate GetSetAngleHorizontal_Hz_FSHandler ()
		{
			if (cb_setAngleHorizontal_Hz_FS == null)
				cb_setAngleHorizontal_Hz_FS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, short>) n_SetAngleHorizontal_Hz_FS);
			return cb_setAngleHorizontal_Hz_FS;
		}

		/// <summary>
		/// float then short, in Java parameter order.
		/// </summary>
		static void n_SetAngleHorizontal_Hz_FS (IntPtr jnienv, IntPtr native__this, float p0, short p1)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Two arguments select the (float, short) overload.
			__this.SetAngleHorizontal_Hz (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleHorizontal_Hz' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='short']]"
		[Register ("setAngleHorizontal_Hz", "(FS)V", "GetSetAngleHorizontal_Hz_FSHandler")]
		public virtual unsafe void SetAngleHorizontal_Hz (float p0, short p1)
		{
			// (FS)V signature; the short must come second.
			const string __id = "setAngleHorizontal_Hz.(FS)V";
			// Two stack slots for two arguments.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// The second slot holds the short, for example 7 from a call such as
			// SetAngleHorizontal_Hz(12.5f, 7).
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setAngleInclination repeats the three-overload pattern: MeasuredValue, float, float plus
		/// short.
		/// </summary>
		static Delegate cb_setAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without taking over the caller's reference.
		/// </summary>
		static void n_SetAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual MeasuredValue overload.
			__this.SetAngleInclination (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleInclination' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAngleInclination", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAngleInclination_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAngleInclination (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature of setAngleInclination.
			const string __id = "setAngleInclination.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null MeasuredValue is sent as a Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the single-float overload of setAngleInclination.
		/// </summary>
		static Delegate cb_setAngleInclination_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the float overload's Register attribute.
		/// </summary>
		static Delegate GetSetAngleInclination_FHandler ()
		{
			if (cb_setAngleInclination_F == null)
				cb_setAngleInclination_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetAngleInclination_F);
			return cb_setAngleInclination_F;
		}

		/// <summary>
		/// Float arrives by value from Java.
		/// </summary>
		static void n_SetAngleInclination_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes to the float overload, which a subclass may override.
			__this.SetAngleInclination (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleInclination' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setAngleInclination", "(F)V", "GetSetAngleInclination_FHandler")]
		public virtual unsafe void SetAngleInclination (float p0)
		{
			// (F)V, one float.
			const string __id = "setAngleInclination.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// An int constant such as 0 converts implicitly to 0f and selects this overload.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the (float, short) overload.
		/// </summary>
		static Delegate cb_setAngleInclination_FS;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAngleInclination(float, short).
		/// </summary>
		static Delegate GetSetAngleInclination_FSHandler ()
		{
			if (cb_setAngleInclination_FS == null)
				cb_setAngleInclination_FS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, short>) n_SetAngleInclination_FS);
			return cb_setAngleInclination_FS;
		}

		/// <summary>
		/// Both values arrive by value in signature order.
		/// </summary>
		static void n_SetAngleInclination_FS (IntPtr jnienv, IntPtr native__this, float p0, short p1)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The two-argument call selects the matching managed overload.
			__this.SetAngleInclination (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleInclination' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='short']]"
		[Register ("setAngleInclination", "(FS)V", "GetSetAngleInclination_FSHandler")]
		public virtual unsafe void SetAngleInclination (float p0, short p1)
		{
			// (FS)V: float first, short second.
			const string __id = "setAngleInclination.(FS)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Slot 0 must hold the float, matching the first signature entry.
			__args [0] = new JniArgumentValue (p0);
			// Slot 1 holds the short; passing an int variable requires a cast to short at the call
			// site.
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setAngleVertical_Ve, like the other angle setters, binds a MeasuredValue, a float and a
		/// float-plus-short overload.
		/// </summary>
		static Delegate cb_setAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Entry from Java for setAngleVertical_Ve(MeasuredValue).
		/// </summary>
		static void n_SetAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual MeasuredValue overload.
			__this.SetAngleVertical_Ve (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleVertical_Ve' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setAngleVertical_Ve", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetAngleVertical_Ve_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetAngleVertical_Ve (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Signature of the object overload.
			const string __id = "setAngleVertical_Ve.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The wrapper's handle, or IntPtr.Zero for null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAngleVertical_Ve(float).
		/// </summary>
		static Delegate cb_setAngleVertical_Ve_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float overload.
		/// </summary>
		static Delegate GetSetAngleVertical_Ve_FHandler ()
		{
			if (cb_setAngleVertical_Ve_F == null)
				cb_setAngleVertical_Ve_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetAngleVertical_Ve_F);
			return cb_setAngleVertical_Ve_F;
		}

		/// <summary>
		/// Float from Java, no conversion needed.
		/// </summary>
		static void n_SetAngleVertical_Ve_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The float overload receives it.
			__this.SetAngleVertical_Ve (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleVertical_Ve' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setAngleVertical_Ve", "(F)V", "GetSetAngleVertical_Ve_FHandler")]
		public virtual unsafe void SetAngleVertical_Ve (float p0)
		{
			// (F)V signature.
			const string __id = "setAngleVertical_Ve.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// 32-bit float on both sides; NaN and infinities pass through as they are.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setAngleVertical_Ve(float, short).
		/// </summary>
		static Delegate cb_setAngleVertical_Ve_FS;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument overload.
		/// </summary>
		static Delegate GetSetAngleVertical_Ve_FSHandler ()
		{
			if (cb_setAngleVertical_Ve_FS == null)
				cb_setAngleVertical_Ve_FS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, short>) n_SetAngleVertical_Ve_FS);
			return cb_setAngleVertical_Ve_FS;
		}

		/// <summary>
		/// Float then short, matching (FS)V.
		/// </summary>
		static void n_SetAngleVertical_Ve_FS (IntPtr jnienv, IntPtr native__this, float p0, short p1)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards both values in order.
			__this.SetAngleVertical_Ve (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setAngleVertical_Ve' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='short']]"
		[Register ("setAngleVertical_Ve", "(FS)V", "GetSetAngleVertical_Ve_FSHandler")]
		public virtual unsafe void SetAngleVertical_Ve (float p0, short p1)
		{
			// (FS)V: two parameters, void return.
			const string __id = "setAngleVertical_Ve.(FS)V";
			// Two stack slots, filled in signature order below.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// The short goes second; reversing the slots would mismatch the signature.
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setBatteryStatus, whose single parameter is a Java int.
		/// </summary>
		static Delegate cb_setBatteryStatus_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setBatteryStatus.
		/// </summary>
		static Delegate GetSetBatteryStatus_IHandler ()
		{
			// Action<IntPtr, IntPtr, int> matches (I)V.
			if (cb_setBatteryStatus_I == null)
				cb_setBatteryStatus_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBatteryStatus_I);
			return cb_setBatteryStatus_I;
		}

		/// <summary>
		/// Java int arrives directly as a C# int.
		/// </summary>
		static void n_SetBatteryStatus_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override sees the int.
			__this.SetBatteryStatus (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setBatteryStatus' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBatteryStatus", "(I)V", "GetSetBatteryStatus_IHandler")]
		public virtual unsafe void SetBatteryStatus (int p0)
		{
			const string __id = "setBatteryStatus.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int goes into the slot unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setBatteryVoltage, a single-float setter.
		/// </summary>
		static Delegate cb_setBatteryVoltage_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setBatteryVoltage.
		/// </summary>
		static Delegate GetSetBatteryVoltage_FHandler ()
		{
			if (cb_setBatteryVoltage_F == null)
				cb_setBatteryVoltage_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBatteryVoltage_F);
			return cb_setBatteryVoltage_F;
		}

		/// <summary>
		/// Float arrives by value from Java.
		/// </summary>
		static void n_SetBatteryVoltage_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method.
			__this.SetBatteryVoltage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setBatteryVoltage' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setBatteryVoltage", "(F)V", "GetSetBatteryVoltage_FHandler")]
		public virtual unsafe void SetBatteryVoltage (float p0)
		{
			// (F)V: one float, void return.
			const string __id = "setBatteryVoltage.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// An int such as 12 converts implicitly to 12f at the call site.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setDataString, the first string-taking setter here.
		/// </summary>
		static Delegate cb_setDataString_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setDataString.
		/// </summary>
		static Delegate GetSetDataString_Ljava_lang_String_Handler ()
		{
			// The string parameter arrives as a JNI reference, so the delegate takes three IntPtr
			// values.
			if (cb_setDataString_Ljava_lang_String_ == null)
				cb_setDataString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDataString_Ljava_lang_String_);
			return cb_setDataString_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java for setDataString.
		/// </summary>
		static void n_SetDataString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java passes a java.lang.String reference; GetString reads it into a managed string
			// without taking over the reference.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Hands the managed string to the virtual method.
			__this.SetDataString (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setDataString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setDataString", "(Ljava/lang/String;)V", "GetSetDataString_Ljava_lang_String_Handler")]
		public virtual unsafe void SetDataString (string p0)
		{
			// Signature: one java.lang.String parameter, void return.
			const string __id = "setDataString.(Ljava/lang/String;)V";
			// A managed string cannot be handed to Java directly, so a Java string is created
			// first as a local reference.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// try/finally makes sure the local reference is deleted even if the Java method
			// throws. Without it, each failed call would leave a local reference behind, and the
			// JNI local reference table has a limited size.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument slot holds the Java string's reference, not the managed string.
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the Java string created above, now that the call is over.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setDeviceType, an int setter.
		/// </summary>
		static Delegate cb_setDeviceType_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setDeviceType.
		/// </summary>
		static Delegate GetSetDeviceType_IHandler ()
		{
			if (cb_setDeviceType_I == null)
				cb_setDeviceType_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDeviceType_I);
			return cb_setDeviceType_I;
		}

		/// <summary>
		/// The int arrives by value.
		/// </summary>
		static void n_SetDeviceType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method.
			__this.SetDeviceType (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setDeviceType' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDeviceType", "(I)V", "GetSetDeviceType_IHandler")]
		public virtual unsafe void SetDeviceType (int p0)
		{
			// (I)V signature.
			const string __id = "setDeviceType.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int is passed unchanged; no range check is made here.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setDistance(float); setDistance also has a (float, short) overload below.
		/// </summary>
		static Delegate cb_setDistance_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the single-float overload.
		/// </summary>
		static Delegate GetSetDistance_FHandler ()
		{
			if (cb_setDistance_F == null)
				cb_setDistance_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetDistance_F);
			return cb_setDistance_F;
		}

		/// <summary>
		/// Java float arrives directly.
		/// </summary>
		static void n_SetDistance_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// One float selects the single-float managed overload.
			__this.SetDistance (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setDistance' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setDistance", "(F)V", "GetSetDistance_FHandler")]
		public virtual unsafe void SetDistance (float p0)
		{
			// (F)V: the single-float overload.
			const string __id = "setDistance.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetDistance(1.5f) lands here and puts 1.5f in the only slot.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setDistance(float, short).
		/// </summary>
		static Delegate cb_setDistance_FS;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument overload.
		/// </summary>
		static Delegate GetSetDistance_FSHandler ()
		{
			if (cb_setDistance_FS == null)
				cb_setDistance_FS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, short>) n_SetDistance_FS);
			return cb_setDistance_FS;
		}

		/// <summary>
		/// Float first, short second, as in the signature.
		/// </summary>
		static void n_SetDistance_FS (IntPtr jnienv, IntPtr native__this, float p0, short p1)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Two arguments select the two-parameter overload.
			__this.SetDistance (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setDistance' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='short']]"
		[Register ("setDistance", "(FS)V", "GetSetDistance_FSHandler")]
		public virtual unsafe void SetDistance (float p0, short p1)
		{
			// (FS)V.
			const string __id = "setDistance.(FS)V";
			// Two stack slots for two arguments.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// SetDistance(1.5f, 2) fills slot 0 with 1.5f and slot 1 with the short 2, and Java
			// receives the (FS)V overload.
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setEquipmentNumber, a string setter.
		/// </summary>
		static Delegate cb_setEquipmentNumber_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setEquipmentNumber.
		/// </summary>
		static Delegate GetSetEquipmentNumber_Ljava_lang_String_Handler ()
		{
			if (cb_setEquipmentNumber_Ljava_lang_String_ == null)
				cb_setEquipmentNumber_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEquipmentNumber_Ljava_lang_String_);
			return cb_setEquipmentNumber_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a java.lang.String argument.
		/// </summary>
		static void n_SetEquipmentNumber_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the Java string into a managed string; the Java caller keeps its reference.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the managed string to the virtual method.
			__this.SetEquipmentNumber (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setEquipmentNumber' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setEquipmentNumber", "(Ljava/lang/String;)V", "GetSetEquipmentNumber_Ljava_lang_String_Handler")]
		public virtual unsafe void SetEquipmentNumber (string p0)
		{
			// One String parameter, void return.
			const string __id = "setEquipmentNumber.(Ljava/lang/String;)V";
			// Creates a Java string local reference to carry the managed value.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below always frees that reference.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary Java string after the call, whether or not it threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setFace, an int setter.
		/// </summary>
		static Delegate cb_setFace_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setFace.
		/// </summary>
		static Delegate GetSetFace_IHandler ()
		{
			if (cb_setFace_I == null)
				cb_setFace_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFace_I);
			return cb_setFace_I;
		}

		/// <summary>
		/// int from Java, by value.
		/// </summary>
		static void n_SetFace_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetFace (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setFace' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFace", "(I)V", "GetSetFace_IHandler")]
		public virtual unsafe void SetFace (int p0)
		{
			// (I)V.
			const string __id = "setFace.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Any 32-bit int is accepted here; values are not checked before the call.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setHorizontalAngleWithInclination, a single-float setter with no overloads.
		/// </summary>
		static Delegate cb_setHorizontalAngleWithInclination_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setHorizontalAngleWithInclination.
		/// </summary>
		static Delegate GetSetHorizontalAngleWithInclination_FHandler ()
		{
			if (cb_setHorizontalAngleWithInclination_F == null)
				cb_setHorizontalAngleWithInclination_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetHorizontalAngleWithInclination_F);
			return cb_setHorizontalAngleWithInclination_F;
		}

		/// <summary>
		/// Java float arrives directly.
		/// </summary>
		static void n_SetHorizontalAngleWithInclination_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method.
			__this.SetHorizontalAngleWithInclination (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setHorizontalAngleWithInclination' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setHorizontalAngleWithInclination", "(F)V", "GetSetHorizontalAngleWithInclination_FHandler")]
		public virtual unsafe void SetHorizontalAngleWithInclination (float p0)
		{
			// (F)V.
			const string __id = "setHorizontalAngleWithInclination.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// SetHorizontalAngleWithInclination(90) passes 90f, since the int constant converts
			// implicitly to float.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setHorizontalAngleWithTilt_HZ.
		/// </summary>
		static Delegate cb_setHorizontalAngleWithTilt_HZ_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setHorizontalAngleWithTilt_HZ.
		/// </summary>
		static Delegate GetSetHorizontalAngleWithTilt_HZ_FHandler ()
		{
			if (cb_setHorizontalAngleWithTilt_HZ_F == null)
				cb_setHorizontalAngleWithTilt_HZ_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetHorizontalAngleWithTilt_HZ_F);
			return cb_setHorizontalAngleWithTilt_HZ_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetHorizontalAngleWithTilt_HZ_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetHorizontalAngleWithTilt_HZ (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setHorizontalAngleWithTilt_HZ' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setHorizontalAngleWithTilt_HZ", "(F)V", "GetSetHorizontalAngleWithTilt_HZ_FHandler")]
		public virtual unsafe void SetHorizontalAngleWithTilt_HZ (float p0)
		{
			// (F)V.
			const string __id = "setHorizontalAngleWithTilt_HZ.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The float goes into the slot unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setHorizontalAngleWithoutTilt_NI_HZ.
		/// </summary>
		static Delegate cb_setHorizontalAngleWithoutTilt_NI_HZ_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setHorizontalAngleWithoutTilt_NI_HZ.
		/// </summary>
		static Delegate GetSetHorizontalAngleWithoutTilt_NI_HZ_FHandler ()
		{
			if (cb_setHorizontalAngleWithoutTilt_NI_HZ_F == null)
				cb_setHorizontalAngleWithoutTilt_NI_HZ_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetHorizontalAngleWithoutTilt_NI_HZ_F);
			return cb_setHorizontalAngleWithoutTilt_NI_HZ_F;
		}

		/// <summary>
		/// Float by value from Java.
		/// </summary>
		static void n_SetHorizontalAngleWithoutTilt_NI_HZ_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetHorizontalAngleWithoutTilt_NI_HZ (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setHorizontalAngleWithoutTilt_NI_HZ' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setHorizontalAngleWithoutTilt_NI_HZ", "(F)V", "GetSetHorizontalAngleWithoutTilt_NI_HZ_FHandler")]
		public virtual unsafe void SetHorizontalAngleWithoutTilt_NI_HZ (float p0)
		{
			// (F)V.
			const string __id = "setHorizontalAngleWithoutTilt_NI_HZ.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A double argument must be cast to float before the call.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setICross, a single-float setter.
		/// </summary>
		static Delegate cb_setICross_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setICross.
		/// </summary>
		static Delegate GetSetICross_FHandler ()
		{
			if (cb_setICross_F == null)
				cb_setICross_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetICross_F);
			return cb_setICross_F;
		}

		/// <summary>
		/// Float from Java.
		/// </summary>
		static void n_SetICross_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method.
			__this.SetICross (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setICross' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setICross", "(F)V", "GetSetICross_FHandler")]
		public virtual unsafe void SetICross (float p0)
		{
			// (F)V.
			const string __id = "setICross.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same 32-bit float on both sides.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setILen.
		/// </summary>
		static Delegate cb_setILen_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setILen.
		/// </summary>
		static Delegate GetSetILen_FHandler ()
		{
			if (cb_setILen_F == null)
				cb_setILen_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetILen_F);
			return cb_setILen_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetILen_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetILen (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setILen' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setILen", "(F)V", "GetSetILen_FHandler")]
		public virtual unsafe void SetILen (float p0)
		{
			// (F)V.
			const string __id = "setILen.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed as-is.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setIP, a string setter.
		/// </summary>
		static Delegate cb_setIP_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setIP.
		/// </summary>
		static Delegate GetSetIP_Ljava_lang_String_Handler ()
		{
			if (cb_setIP_Ljava_lang_String_ == null)
				cb_setIP_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetIP_Ljava_lang_String_);
			return cb_setIP_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for setIP.
		/// </summary>
		static void n_SetIP_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java string read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetIP (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setIP' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setIP", "(Ljava/lang/String;)V", "GetSetIP_Ljava_lang_String_Handler")]
		public virtual unsafe void SetIP (string p0)
		{
			// One String parameter.
			const string __id = "setIP.(Ljava/lang/String;)V";
			// Temporary Java string for the managed argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block frees the temporary on every path.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setIhz.
		/// </summary>
		static Delegate cb_setIhz_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setIhz.
		/// </summary>
		static Delegate GetSetIhz_FHandler ()
		{
			if (cb_setIhz_F == null)
				cb_setIhz_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetIhz_F);
			return cb_setIhz_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetIhz_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetIhz (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setIhz' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setIhz", "(F)V", "GetSetIhz_FHandler")]
		public virtual unsafe void SetIhz (float p0)
		{
			// (F)V.
			const string __id = "setIhz.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setImageBytes, the only array-taking member.
		/// </summary>
		static Delegate cb_setImageBytes_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setImageBytes.
		/// </summary>
		static Delegate GetSetImageBytes_arrayBHandler ()
		{
			// The byte array arrives as a JNI reference, hence the third IntPtr.
			if (cb_setImageBytes_arrayB == null)
				cb_setImageBytes_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetImageBytes_arrayB);
			return cb_setImageBytes_arrayB;
		}

		/// <summary>
		/// Entry from Java with a byte[] reference.
		/// </summary>
		static void n_SetImageBytes_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed byte[] holding the Java array's contents; the Java array
			// itself stays owned by the caller.
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The managed method gets the managed copy, not the Java array.
			__this.SetImageBytes (p0);
			// After the managed method returns, changes it made to p0 are copied back into the
			// Java array so the Java caller sees them; a null array skips this.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setImageBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setImageBytes", "([B)V", "GetSetImageBytes_arrayBHandler")]
		public virtual unsafe void SetImageBytes (byte[] p0)
		{
			// [B is JNI's code for byte[]; the signature has one byte-array parameter and void
			// return.
			const string __id = "setImageBytes.([B)V";
			// NewArray creates a Java byte[] local reference holding the managed bytes, because
			// Java cannot read a managed array directly.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			// The finally block both syncs the array back and releases it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The slot holds the Java array's reference.
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only a non-null p0 has a Java array to copy back and free.
				if (p0 != null) {
					// Copies the Java array's contents back into p0, so edits the Java method made
					// reach the caller; a 3-byte array comes back with 3 bytes, changed or not.
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					// Deleted only after the copy-back, because the copy reads from this
					// reference.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cache for setIsUpdateMode, an int setter.
		/// </summary>
		static Delegate cb_setIsUpdateMode_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setIsUpdateMode.
		/// </summary>
		static Delegate GetSetIsUpdateMode_IHandler ()
		{
			if (cb_setIsUpdateMode_I == null)
				cb_setIsUpdateMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetIsUpdateMode_I);
			return cb_setIsUpdateMode_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetIsUpdateMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetIsUpdateMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setIsUpdateMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setIsUpdateMode", "(I)V", "GetSetIsUpdateMode_IHandler")]
		public virtual unsafe void SetIsUpdateMode (int p0)
		{
			// (I)V; the parameter is an int, not a boolean, so any 32-bit value crosses.
			const string __id = "setIsUpdateMode.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setLEDSystemError.
		/// </summary>
		static Delegate cb_setLEDSystemError_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setLEDSystemError.
		/// </summary>
		static Delegate GetSetLEDSystemError_IHandler ()
		{
			if (cb_setLEDSystemError_I == null)
				cb_setLEDSystemError_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLEDSystemError_I);
			return cb_setLEDSystemError_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetLEDSystemError_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetLEDSystemError (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setLEDSystemError' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLEDSystemError", "(I)V", "GetSetLEDSystemError_IHandler")]
		public virtual unsafe void SetLEDSystemError (int p0)
		{
			// (I)V.
			const string __id = "setLEDSystemError.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setLEDWarnings.
		/// </summary>
		static Delegate cb_setLEDWarnings_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setLEDWarnings.
		/// </summary>
		static Delegate GetSetLEDWarnings_IHandler ()
		{
			if (cb_setLEDWarnings_I == null)
				cb_setLEDWarnings_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLEDWarnings_I);
			return cb_setLEDWarnings_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetLEDWarnings_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetLEDWarnings (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setLEDWarnings' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLEDWarnings", "(I)V", "GetSetLEDWarnings_IHandler")]
		public virtual unsafe void SetLEDWarnings (int p0)
		{
			// (I)V.
			const string __id = "setLEDWarnings.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMacAddress, a string setter.
		/// </summary>
		static Delegate cb_setMacAddress_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setMacAddress.
		/// </summary>
		static Delegate GetSetMacAddress_Ljava_lang_String_Handler ()
		{
			if (cb_setMacAddress_Ljava_lang_String_ == null)
				cb_setMacAddress_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMacAddress_Ljava_lang_String_);
			return cb_setMacAddress_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetMacAddress_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string; the Java reference stays with the caller.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetMacAddress (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMacAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setMacAddress", "(Ljava/lang/String;)V", "GetSetMacAddress_Ljava_lang_String_Handler")]
		public virtual unsafe void SetMacAddress (string p0)
		{
			// One String parameter, void return.
			const string __id = "setMacAddress.(Ljava/lang/String;)V";
			// Java string created as a local reference for the call.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below releases it on every path.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary Java string.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// setMagnetometer_X has a MeasuredValue overload and a short overload, like the
		/// acceleration setters.
		/// </summary>
		static Delegate cb_setMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetMagnetometer_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_X' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setMagnetometer_X", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetMagnetometer_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetMagnetometer_X (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setMagnetometer_X.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null passes as a Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMagnetometer_X(short).
		/// </summary>
		static Delegate cb_setMagnetometer_X_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetMagnetometer_X_SHandler ()
		{
			if (cb_setMagnetometer_X_S == null)
				cb_setMagnetometer_X_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetMagnetometer_X_S);
			return cb_setMagnetometer_X_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetMagnetometer_X_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetMagnetometer_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_X' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setMagnetometer_X", "(S)V", "GetSetMagnetometer_X_SHandler")]
		public virtual unsafe void SetMagnetometer_X (short p0)
		{
			// (S)V.
			const string __id = "setMagnetometer_X.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Values outside -32768 to 32767 must be cast at the call site and wrap, for example
			// (short)32768 becomes -32768.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Y-axis magnetometer setter, with the same two overloads.
		/// </summary>
		static Delegate cb_setMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetMagnetometer_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_Y' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setMagnetometer_Y", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetMagnetometer_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetMagnetometer_Y (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setMagnetometer_Y.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMagnetometer_Y(short).
		/// </summary>
		static Delegate cb_setMagnetometer_Y_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetMagnetometer_Y_SHandler ()
		{
			if (cb_setMagnetometer_Y_S == null)
				cb_setMagnetometer_Y_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetMagnetometer_Y_S);
			return cb_setMagnetometer_Y_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetMagnetometer_Y_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetMagnetometer_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_Y' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setMagnetometer_Y", "(S)V", "GetSetMagnetometer_Y_SHandler")]
		public virtual unsafe void SetMagnetometer_Y (short p0)
		{
			// (S)V.
			const string __id = "setMagnetometer_Y.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Z-axis magnetometer setter, with the same two overloads.
		/// </summary>
		static Delegate cb_setMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetMagnetometer_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_Z' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setMagnetometer_Z", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetMagnetometer_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetMagnetometer_Z (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setMagnetometer_Z.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMagnetometer_Z(short).
		/// </summary>
		static Delegate cb_setMagnetometer_Z_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetMagnetometer_Z_SHandler ()
		{
			if (cb_setMagnetometer_Z_S == null)
				cb_setMagnetometer_Z_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetMagnetometer_Z_S);
			return cb_setMagnetometer_Z_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetMagnetometer_Z_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetMagnetometer_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMagnetometer_Z' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setMagnetometer_Z", "(S)V", "GetSetMagnetometer_Z_SHandler")]
		public virtual unsafe void SetMagnetometer_Z (short p0)
		{
			// (S)V.
			const string __id = "setMagnetometer_Z.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMotorStatusHorizontalAxis, an int setter.
		/// </summary>
		static Delegate cb_setMotorStatusHorizontalAxis_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setMotorStatusHorizontalAxis.
		/// </summary>
		static Delegate GetSetMotorStatusHorizontalAxis_IHandler ()
		{
			if (cb_setMotorStatusHorizontalAxis_I == null)
				cb_setMotorStatusHorizontalAxis_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMotorStatusHorizontalAxis_I);
			return cb_setMotorStatusHorizontalAxis_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetMotorStatusHorizontalAxis_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetMotorStatusHorizontalAxis (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMotorStatusHorizontalAxis' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMotorStatusHorizontalAxis", "(I)V", "GetSetMotorStatusHorizontalAxis_IHandler")]
		public virtual unsafe void SetMotorStatusHorizontalAxis (int p0)
		{
			// (I)V.
			const string __id = "setMotorStatusHorizontalAxis.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setMotorStatusVerticalAxis, the vertical counterpart.
		/// </summary>
		static Delegate cb_setMotorStatusVerticalAxis_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setMotorStatusVerticalAxis.
		/// </summary>
		static Delegate GetSetMotorStatusVerticalAxis_IHandler ()
		{
			if (cb_setMotorStatusVerticalAxis_I == null)
				cb_setMotorStatusVerticalAxis_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMotorStatusVerticalAxis_I);
			return cb_setMotorStatusVerticalAxis_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetMotorStatusVerticalAxis_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetMotorStatusVerticalAxis (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setMotorStatusVerticalAxis' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMotorStatusVerticalAxis", "(I)V", "GetSetMotorStatusVerticalAxis_IHandler")]
		public virtual unsafe void SetMotorStatusVerticalAxis (int p0)
		{
			// (I)V.
			const string __id = "setMotorStatusVerticalAxis.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setRotation_X has MeasuredValue and short overloads, as do the Y and Z setters that
		/// follow.
		/// </summary>
		static Delegate cb_setRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetRotation_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_X' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setRotation_X", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetRotation_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetRotation_X (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setRotation_X.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setRotation_X(short).
		/// </summary>
		static Delegate cb_setRotation_X_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetRotation_X_SHandler ()
		{
			if (cb_setRotation_X_S == null)
				cb_setRotation_X_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetRotation_X_S);
			return cb_setRotation_X_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetRotation_X_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetRotation_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_X' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setRotation_X", "(S)V", "GetSetRotation_X_SHandler")]
		public virtual unsafe void SetRotation_X (short p0)
		{
			// (S)V.
			const string __id = "setRotation_X.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Y-axis rotation setter.
		/// </summary>
		static Delegate cb_setRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetRotation_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_Y' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setRotation_Y", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetRotation_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetRotation_Y (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setRotation_Y.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setRotation_Y(short).
		/// </summary>
		static Delegate cb_setRotation_Y_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetRotation_Y_SHandler ()
		{
			if (cb_setRotation_Y_S == null)
				cb_setRotation_Y_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetRotation_Y_S);
			return cb_setRotation_Y_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetRotation_Y_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetRotation_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_Y' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setRotation_Y", "(S)V", "GetSetRotation_Y_SHandler")]
		public virtual unsafe void SetRotation_Y (short p0)
		{
			// (S)V.
			const string __id = "setRotation_Y.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Z-axis rotation setter.
		/// </summary>
		static Delegate cb_setRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_SetRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.SetRotation_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_Z' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setRotation_Z", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetRotation_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void SetRotation_Z (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setRotation_Z.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setRotation_Z(short).
		/// </summary>
		static Delegate cb_setRotation_Z_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload.
		/// </summary>
		static Delegate GetSetRotation_Z_SHandler ()
		{
			if (cb_setRotation_Z_S == null)
				cb_setRotation_Z_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetRotation_Z_S);
			return cb_setRotation_Z_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetRotation_Z_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the short overload.
			__this.SetRotation_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setRotation_Z' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setRotation_Z", "(S)V", "GetSetRotation_Z_SHandler")]
		public virtual unsafe void SetRotation_Z (short p0)
		{
			// (S)V.
			const string __id = "setRotation_Z.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setSensitiveMode; its parameter is a float despite the name, so any 32-bit
		/// float crosses.
		/// </summary>
		static Delegate cb_setSensitiveMode_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSensitiveMode.
		/// </summary>
		static Delegate GetSetSensitiveMode_FHandler ()
		{
			if (cb_setSensitiveMode_F == null)
				cb_setSensitiveMode_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetSensitiveMode_F);
			return cb_setSensitiveMode_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetSensitiveMode_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetSensitiveMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setSensitiveMode' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setSensitiveMode", "(F)V", "GetSetSensitiveMode_FHandler")]
		public virtual unsafe void SetSensitiveMode (float p0)
		{
			// (F)V.
			const string __id = "setSensitiveMode.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setSerialNumber, a string setter.
		/// </summary>
		static Delegate cb_setSerialNumber_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSerialNumber.
		/// </summary>
		static Delegate GetSetSerialNumber_Ljava_lang_String_Handler ()
		{
			if (cb_setSerialNumber_Ljava_lang_String_ == null)
				cb_setSerialNumber_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSerialNumber_Ljava_lang_String_);
			return cb_setSerialNumber_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetSerialNumber_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetSerialNumber (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setSerialNumber' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setSerialNumber", "(Ljava/lang/String;)V", "GetSetSerialNumber_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSerialNumber (string p0)
		{
			// One String parameter.
			const string __id = "setSerialNumber.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below releases it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setSoftwareName.
		/// </summary>
		static Delegate cb_setSoftwareName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSoftwareName.
		/// </summary>
		static Delegate GetSetSoftwareName_Ljava_lang_String_Handler ()
		{
			if (cb_setSoftwareName_Ljava_lang_String_ == null)
				cb_setSoftwareName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSoftwareName_Ljava_lang_String_);
			return cb_setSoftwareName_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetSoftwareName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetSoftwareName (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setSoftwareName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setSoftwareName", "(Ljava/lang/String;)V", "GetSetSoftwareName_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSoftwareName (string p0)
		{
			// One String parameter.
			const string __id = "setSoftwareName.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// Released in the finally block on every path.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setSoftwareVersion.
		/// </summary>
		static Delegate cb_setSoftwareVersion_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSoftwareVersion.
		/// </summary>
		static Delegate GetSetSoftwareVersion_Ljava_lang_String_Handler ()
		{
			if (cb_setSoftwareVersion_Ljava_lang_String_ == null)
				cb_setSoftwareVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSoftwareVersion_Ljava_lang_String_);
			return cb_setSoftwareVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetSoftwareVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetSoftwareVersion (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setSoftwareVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setSoftwareVersion", "(Ljava/lang/String;)V", "GetSetSoftwareVersion_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSoftwareVersion (string p0)
		{
			// One String parameter.
			const string __id = "setSoftwareVersion.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below cleans up.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setTemperatureBLESensor, the first of four single-float temperature setters.
		/// </summary>
		static Delegate cb_setTemperatureBLESensor_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTemperatureBLESensor.
		/// </summary>
		static Delegate GetSetTemperatureBLESensor_FHandler ()
		{
			if (cb_setTemperatureBLESensor_F == null)
				cb_setTemperatureBLESensor_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTemperatureBLESensor_F);
			return cb_setTemperatureBLESensor_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetTemperatureBLESensor_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetTemperatureBLESensor (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setTemperatureBLESensor' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setTemperatureBLESensor", "(F)V", "GetSetTemperatureBLESensor_FHandler")]
		public virtual unsafe void SetTemperatureBLESensor (float p0)
		{
			// (F)V.
			const string __id = "setTemperatureBLESensor.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A value such as -12.5f crosses unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setTemperatureDistanceMeasurementSensor_Edm.
		/// </summary>
		static Delegate cb_setTemperatureDistanceMeasurementSensor_Edm_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTemperatureDistanceMeasurementSensor_Edm.
		/// </summary>
		static Delegate GetSetTemperatureDistanceMeasurementSensor_Edm_FHandler ()
		{
			if (cb_setTemperatureDistanceMeasurementSensor_Edm_F == null)
				cb_setTemperatureDistanceMeasurementSensor_Edm_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTemperatureDistanceMeasurementSensor_Edm_F);
			return cb_setTemperatureDistanceMeasurementSensor_Edm_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetTemperatureDistanceMeasurementSensor_Edm_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetTemperatureDistanceMeasurementSensor_Edm (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setTemperatureDistanceMeasurementSensor_Edm' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setTemperatureDistanceMeasurementSensor_Edm", "(F)V", "GetSetTemperatureDistanceMeasurementSensor_Edm_FHandler")]
		public virtual unsafe void SetTemperatureDistanceMeasurementSensor_Edm (float p0)
		{
			// (F)V.
			const string __id = "setTemperatureDistanceMeasurementSensor_Edm.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setTemperatureHorizontalAngleSensor_Hz.
		/// </summary>
		static Delegate cb_setTemperatureHorizontalAngleSensor_Hz_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTemperatureHorizontalAngleSensor_Hz.
		/// </summary>
		static Delegate GetSetTemperatureHorizontalAngleSensor_Hz_FHandler ()
		{
			if (cb_setTemperatureHorizontalAngleSensor_Hz_F == null)
				cb_setTemperatureHorizontalAngleSensor_Hz_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTemperatureHorizontalAngleSensor_Hz_F);
			return cb_setTemperatureHorizontalAngleSensor_Hz_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetTemperatureHorizontalAngleSensor_Hz_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetTemperatureHorizontalAngleSensor_Hz (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setTemperatureHorizontalAngleSensor_Hz' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setTemperatureHorizontalAngleSensor_Hz", "(F)V", "GetSetTemperatureHorizontalAngleSensor_Hz_FHandler")]
		public virtual unsafe void SetTemperatureHorizontalAngleSensor_Hz (float p0)
		{
			// (F)V.
			const string __id = "setTemperatureHorizontalAngleSensor_Hz.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setTemperatureVerticalAngleSensor_V.
		/// </summary>
		static Delegate cb_setTemperatureVerticalAngleSensor_V_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTemperatureVerticalAngleSensor_V.
		/// </summary>
		static Delegate GetSetTemperatureVerticalAngleSensor_V_FHandler ()
		{
			if (cb_setTemperatureVerticalAngleSensor_V_F == null)
				cb_setTemperatureVerticalAngleSensor_V_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTemperatureVerticalAngleSensor_V_F);
			return cb_setTemperatureVerticalAngleSensor_V_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetTemperatureVerticalAngleSensor_V_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetTemperatureVerticalAngleSensor_V (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setTemperatureVerticalAngleSensor_V' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setTemperatureVerticalAngleSensor_V", "(F)V", "GetSetTemperatureVerticalAngleSensor_V_FHandler")]
		public virtual unsafe void SetTemperatureVerticalAngleSensor_V (float p0)
		{
			// (F)V.
			const string __id = "setTemperatureVerticalAngleSensor_V.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setUserCamLasX.
		/// </summary>
		static Delegate cb_setUserCamLasX_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setUserCamLasX.
		/// </summary>
		static Delegate GetSetUserCamLasX_FHandler ()
		{
			if (cb_setUserCamLasX_F == null)
				cb_setUserCamLasX_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetUserCamLasX_F);
			return cb_setUserCamLasX_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetUserCamLasX_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetUserCamLasX (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setUserCamLasX' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setUserCamLasX", "(F)V", "GetSetUserCamLasX_FHandler")]
		public virtual unsafe void SetUserCamLasX (float p0)
		{
			// (F)V.
			const string __id = "setUserCamLasX.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setUserCamLasY.
		/// </summary>
		static Delegate cb_setUserCamLasY_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setUserCamLasY.
		/// </summary>
		static Delegate GetSetUserCamLasY_FHandler ()
		{
			if (cb_setUserCamLasY_F == null)
				cb_setUserCamLasY_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetUserCamLasY_F);
			return cb_setUserCamLasY_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetUserCamLasY_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetUserCamLasY (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setUserCamLasY' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setUserCamLasY", "(F)V", "GetSetUserCamLasY_FHandler")]
		public virtual unsafe void SetUserCamLasY (float p0)
		{
			// (F)V.
			const string __id = "setUserCamLasY.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setUserVind.
		/// </summary>
		static Delegate cb_setUserVind_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setUserVind.
		/// </summary>
		static Delegate GetSetUserVind_FHandler ()
		{
			if (cb_setUserVind_F == null)
				cb_setUserVind_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetUserVind_F);
			return cb_setUserVind_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetUserVind_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetUserVind (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setUserVind' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setUserVind", "(F)V", "GetSetUserVind_FHandler")]
		public virtual unsafe void SetUserVind (float p0)
		{
			// (F)V.
			const string __id = "setUserVind.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setVerticalAngleWithInclination, the vertical counterpart of
		/// setHorizontalAngleWithInclination.
		/// </summary>
		static Delegate cb_setVerticalAngleWithInclination_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setVerticalAngleWithInclination.
		/// </summary>
		static Delegate GetSetVerticalAngleWithInclination_FHandler ()
		{
			if (cb_setVerticalAngleWithInclination_F == null)
				cb_setVerticalAngleWithInclination_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetVerticalAngleWithInclination_F);
			return cb_setVerticalAngleWithInclination_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetVerticalAngleWithInclination_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetVerticalAngleWithInclination (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setVerticalAngleWithInclination' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setVerticalAngleWithInclination", "(F)V", "GetSetVerticalAngleWithInclination_FHandler")]
		public virtual unsafe void SetVerticalAngleWithInclination (float p0)
		{
			// (F)V.
			const string __id = "setVerticalAngleWithInclination.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setVerticalAngleWithTilt_V.
		/// </summary>
		static Delegate cb_setVerticalAngleWithTilt_V_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setVerticalAngleWithTilt_V.
		/// </summary>
		static Delegate GetSetVerticalAngleWithTilt_V_FHandler ()
		{
			if (cb_setVerticalAngleWithTilt_V_F == null)
				cb_setVerticalAngleWithTilt_V_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetVerticalAngleWithTilt_V_F);
			return cb_setVerticalAngleWithTilt_V_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetVerticalAngleWithTilt_V_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetVerticalAngleWithTilt_V (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setVerticalAngleWithTilt_V' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setVerticalAngleWithTilt_V", "(F)V", "GetSetVerticalAngleWithTilt_V_FHandler")]
		public virtual unsafe void SetVerticalAngleWithTilt_V (float p0)
		{
			// (F)V.
			const string __id = "setVerticalAngleWithTilt_V.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setVerticalAngleWithoutTilt_NI_V.
		/// </summary>
		static Delegate cb_setVerticalAngleWithoutTilt_NI_V_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setVerticalAngleWithoutTilt_NI_V.
		/// </summary>
		static Delegate GetSetVerticalAngleWithoutTilt_NI_V_FHandler ()
		{
			if (cb_setVerticalAngleWithoutTilt_NI_V_F == null)
				cb_setVerticalAngleWithoutTilt_NI_V_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetVerticalAngleWithoutTilt_NI_V_F);
			return cb_setVerticalAngleWithoutTilt_NI_V_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_SetVerticalAngleWithoutTilt_NI_V_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetVerticalAngleWithoutTilt_NI_V (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setVerticalAngleWithoutTilt_NI_V' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setVerticalAngleWithoutTilt_NI_V", "(F)V", "GetSetVerticalAngleWithoutTilt_NI_V_FHandler")]
		public virtual unsafe void SetVerticalAngleWithoutTilt_NI_V (float p0)
		{
			// (F)V.
			const string __id = "setVerticalAngleWithoutTilt_NI_V.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setWaitingForData, whose parameter is a boxed Boolean object rather than a
		/// primitive.
		/// </summary>
		static Delegate cb_setWaitingForData_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setWaitingForData.
		/// </summary>
		static Delegate GetSetWaitingForData_Ljava_lang_Boolean_Handler ()
		{
			// The Boolean arrives as an object reference, hence three IntPtr values in the
			// delegate.
			if (cb_setWaitingForData_Ljava_lang_Boolean_ == null)
				cb_setWaitingForData_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWaitingForData_Ljava_lang_Boolean_);
			return cb_setWaitingForData_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Entry from Java with a java.lang.Boolean argument.
		/// </summary>
		static void n_SetWaitingForData_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is a boxed java.lang.Boolean, so it can be true, false or null; it is
			// wrapped as Java.Lang.Boolean, not converted to bool.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method with the wrapper or null.
			__this.SetWaitingForData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setWaitingForData' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setWaitingForData", "(Ljava/lang/Boolean;)V", "GetSetWaitingForData_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetWaitingForData (global::Java.Lang.Boolean p0)
		{
			// The signature takes the object type java.lang.Boolean, not the primitive Z, which is
			// why the C# parameter is Java.Lang.Boolean.
			const string __id = "setWaitingForData.(Ljava/lang/Boolean;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Callers pass new Java.Lang.Boolean(true) or null; null reaches Java as a null
			// reference, not as false.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes setWaitingForData on this object.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setWifiChannelNumber, an int setter.
		/// </summary>
		static Delegate cb_setWifiChannelNumber_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setWifiChannelNumber.
		/// </summary>
		static Delegate GetSetWifiChannelNumber_IHandler ()
		{
			if (cb_setWifiChannelNumber_I == null)
				cb_setWifiChannelNumber_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWifiChannelNumber_I);
			return cb_setWifiChannelNumber_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetWifiChannelNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetWifiChannelNumber (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setWifiChannelNumber' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setWifiChannelNumber", "(I)V", "GetSetWifiChannelNumber_IHandler")]
		public virtual unsafe void SetWifiChannelNumber (int p0)
		{
			// (I)V.
			const string __id = "setWifiChannelNumber.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged; no range check here.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setWifiESSID, a string setter.
		/// </summary>
		static Delegate cb_setWifiESSID_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setWifiESSID.
		/// </summary>
		static Delegate GetSetWifiESSID_Ljava_lang_String_Handler ()
		{
			if (cb_setWifiESSID_Ljava_lang_String_ == null)
				cb_setWifiESSID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWifiESSID_Ljava_lang_String_);
			return cb_setWifiESSID_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetWifiESSID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetWifiESSID (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setWifiESSID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setWifiESSID", "(Ljava/lang/String;)V", "GetSetWifiESSID_Ljava_lang_String_Handler")]
		public virtual unsafe void SetWifiESSID (string p0)
		{
			// One String parameter.
			const string __id = "setWifiESSID.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below releases it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setWifiFrequency, an int setter.
		/// </summary>
		static Delegate cb_setWifiFrequency_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setWifiFrequency.
		/// </summary>
		static Delegate GetSetWifiFrequency_IHandler ()
		{
			if (cb_setWifiFrequency_I == null)
				cb_setWifiFrequency_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWifiFrequency_I);
			return cb_setWifiFrequency_I;
		}

		/// <summary>
		/// int by value.
		/// </summary>
		static void n_SetWifiFrequency_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetWifiFrequency (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setWifiFrequency' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setWifiFrequency", "(I)V", "GetSetWifiFrequency_IHandler")]
		public virtual unsafe void SetWifiFrequency (int p0)
		{
			// (I)V.
			const string __id = "setWifiFrequency.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setWifiModuleVersion, a string setter.
		/// </summary>
		static Delegate cb_setWifiModuleVersion_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setWifiModuleVersion.
		/// </summary>
		static Delegate GetSetWifiModuleVersion_Ljava_lang_String_Handler ()
		{
			if (cb_setWifiModuleVersion_Ljava_lang_String_ == null)
				cb_setWifiModuleVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWifiModuleVersion_Ljava_lang_String_);
			return cb_setWifiModuleVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_SetWifiModuleVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetWifiModuleVersion (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setWifiModuleVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setWifiModuleVersion", "(Ljava/lang/String;)V", "GetSetWifiModuleVersion_Ljava_lang_String_Handler")]
		public virtual unsafe void SetWifiModuleVersion (string p0)
		{
			// One String parameter.
			const string __id = "setWifiModuleVersion.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below releases it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setiState; the Java method name starts with a lower-case i, which the managed
		/// name SetiState keeps.
		/// </summary>
		static Delegate cb_setiState_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setiState.
		/// </summary>
		static Delegate GetSetiState_SHandler ()
		{
			if (cb_setiState_S == null)
				cb_setiState_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetiState_S);
			return cb_setiState_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetiState_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetiState (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setiState' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setiState", "(S)V", "GetSetiState_SHandler")]
		public virtual unsafe void SetiState (short p0)
		{
			// (S)V.
			const string __id = "setiState.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// setquaternion_W has a MeasuredValue overload and a float overload; unlike the axis
		/// setters, the primitive overload here takes a float, not a short.
		/// </summary>
		static Delegate cb_setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_Setquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.Setquaternion_W (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_W' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setquaternion_W", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetquaternion_W_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void Setquaternion_W (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature; the Java name begins with a lower-case q, which the
			// managed name keeps.
			const string __id = "setquaternion_W.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setquaternion_W(float).
		/// </summary>
		static Delegate cb_setquaternion_W_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float overload.
		/// </summary>
		static Delegate GetSetquaternion_W_FHandler ()
		{
			if (cb_setquaternion_W_F == null)
				cb_setquaternion_W_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_Setquaternion_W_F);
			return cb_setquaternion_W_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_Setquaternion_W_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the float overload.
			__this.Setquaternion_W (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_W' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setquaternion_W", "(F)V", "GetSetquaternion_W_FHandler")]
		public virtual unsafe void Setquaternion_W (float p0)
		{
			// (F)V.
			const string __id = "setquaternion_W.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Setquaternion_W(1) resolves to this float overload via the implicit int-to-float
			// conversion.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// X component, with the same MeasuredValue and float overloads.
		/// </summary>
		static Delegate cb_setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_Setquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.Setquaternion_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_X' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setquaternion_X", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetquaternion_X_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void Setquaternion_X (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setquaternion_X.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setquaternion_X(float).
		/// </summary>
		static Delegate cb_setquaternion_X_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float overload.
		/// </summary>
		static Delegate GetSetquaternion_X_FHandler ()
		{
			if (cb_setquaternion_X_F == null)
				cb_setquaternion_X_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_Setquaternion_X_F);
			return cb_setquaternion_X_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_Setquaternion_X_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the float overload.
			__this.Setquaternion_X (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_X' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setquaternion_X", "(F)V", "GetSetquaternion_X_FHandler")]
		public virtual unsafe void Setquaternion_X (float p0)
		{
			// (F)V.
			const string __id = "setquaternion_X.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Y component, with the same two overloads.
		/// </summary>
		static Delegate cb_setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_Setquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.Setquaternion_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_Y' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setquaternion_Y", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetquaternion_Y_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void Setquaternion_Y (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setquaternion_Y.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setquaternion_Y(float).
		/// </summary>
		static Delegate cb_setquaternion_Y_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float overload.
		/// </summary>
		static Delegate GetSetquaternion_Y_FHandler ()
		{
			if (cb_setquaternion_Y_F == null)
				cb_setquaternion_Y_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_Setquaternion_Y_F);
			return cb_setquaternion_Y_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_Setquaternion_Y_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the float overload.
			__this.Setquaternion_Y (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_Y' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setquaternion_Y", "(F)V", "GetSetquaternion_Y_FHandler")]
		public virtual unsafe void Setquaternion_Y (float p0)
		{
			// (F)V.
			const string __id = "setquaternion_Y.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Z component, with the same two overloads.
		/// </summary>
		static Delegate cb_setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the MeasuredValue overload.
		/// </summary>
		static Delegate GetSetquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler ()
		{
			if (cb_setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_ == null)
				cb_setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_);
			return cb_setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_;
		}

		/// <summary>
		/// Wraps the MeasuredValue without ownership.
		/// </summary>
		static void n_Setquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Alrinor.Disto.Commands.MeasuredValue p0 = global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.MeasuredValue> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the MeasuredValue overload.
			__this.Setquaternion_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_Z' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.commands.MeasuredValue']]"
		[Register ("setquaternion_Z", "(Lch/alrinor/sdk/commands/MeasuredValue;)V", "GetSetquaternion_Z_Lch_alrinor_sdk_commands_MeasuredValue_Handler")]
		public virtual unsafe void Setquaternion_Z (global::Alrinor.Disto.Commands.MeasuredValue p0)
		{
			// Object-overload signature.
			const string __id = "setquaternion_Z.(Lch/alrinor/sdk/commands/MeasuredValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to Java null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setquaternion_Z(float).
		/// </summary>
		static Delegate cb_setquaternion_Z_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the float overload.
		/// </summary>
		static Delegate GetSetquaternion_Z_FHandler ()
		{
			if (cb_setquaternion_Z_F == null)
				cb_setquaternion_Z_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_Setquaternion_Z_F);
			return cb_setquaternion_Z_F;
		}

		/// <summary>
		/// Float by value.
		/// </summary>
		static void n_Setquaternion_Z_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the float overload.
			__this.Setquaternion_Z (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setquaternion_Z' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setquaternion_Z", "(F)V", "GetSetquaternion_Z_FHandler")]
		public virtual unsafe void Setquaternion_Z (float p0)
		{
			// (F)V.
			const string __id = "setquaternion_Z.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setxCoordinateCrosshair, a short setter; the y counterpart follows.
		/// </summary>
		static Delegate cb_setxCoordinateCrosshair_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setxCoordinateCrosshair.
		/// </summary>
		static Delegate GetSetxCoordinateCrosshair_SHandler ()
		{
			if (cb_setxCoordinateCrosshair_S == null)
				cb_setxCoordinateCrosshair_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetxCoordinateCrosshair_S);
			return cb_setxCoordinateCrosshair_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetxCoordinateCrosshair_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetxCoordinateCrosshair (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setxCoordinateCrosshair' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setxCoordinateCrosshair", "(S)V", "GetSetxCoordinateCrosshair_SHandler")]
		public virtual unsafe void SetxCoordinateCrosshair (short p0)
		{
			// (S)V.
			const string __id = "setxCoordinateCrosshair.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Coordinates above 32767 cannot be represented; an int cast to short wraps instead.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setyCoordinateCrosshair.
		/// </summary>
		static Delegate cb_setyCoordinateCrosshair_S;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setyCoordinateCrosshair.
		/// </summary>
		static Delegate GetSetyCoordinateCrosshair_SHandler ()
		{
			if (cb_setyCoordinateCrosshair_S == null)
				cb_setyCoordinateCrosshair_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetyCoordinateCrosshair_S);
			return cb_setyCoordinateCrosshair_S;
		}

		/// <summary>
		/// short by value.
		/// </summary>
		static void n_SetyCoordinateCrosshair_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetyCoordinateCrosshair (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='setyCoordinateCrosshair' and count(parameter)=1 and parameter[1][@type='short']]"
		[Register ("setyCoordinateCrosshair", "(S)V", "GetSetyCoordinateCrosshair_SHandler")]
		public virtual unsafe void SetyCoordinateCrosshair (short p0)
		{
			// (S)V.
			const string __id = "setyCoordinateCrosshair.(S)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passed unchanged.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for validateError, which takes a string and returns nothing.
		/// </summary>
		static Delegate cb_validateError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for validateError.
		/// </summary>
		static Delegate GetValidateError_Ljava_lang_String_Handler ()
		{
			if (cb_validateError_Ljava_lang_String_ == null)
				cb_validateError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ValidateError_Ljava_lang_String_);
			return cb_validateError_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java with a String argument.
		/// </summary>
		static void n_ValidateError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Read into a managed string without ownership.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method; any outcome on the Java side shows only through side
			// effects or an exception, since nothing is returned.
			__this.ValidateError (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='validateError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("validateError", "(Ljava/lang/String;)V", "GetValidateError_Ljava_lang_String_Handler")]
		public virtual unsafe void ValidateError (string p0)
		{
			// One String parameter, void return.
			const string __id = "validateError.(Ljava/lang/String;)V";
			// Temporary Java string for the argument.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// The finally block below always releases it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for waitForData, the only parameterless void method in this class.
		/// </summary>
		static Delegate cb_waitForData;
#pragma warning disable 0169
		/// <summary>
		/// Connector for waitForData.
		/// </summary>
		static Delegate GetWaitForDataHandler ()
		{
			// Action<IntPtr, IntPtr> has no value slot, because the Java method takes nothing and
			// returns nothing.
			if (cb_waitForData == null)
				cb_waitForData = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_WaitForData);
			return cb_waitForData;
		}

		/// <summary>
		/// Only the environment and this arrive from Java.
		/// </summary>
		static void n_WaitForData (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Commands.Response.Response __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so a subclass override runs.
			__this.WaitForData ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath reference: path="/api/package[@name='ch.alrinor.sdk.commands.response']/class[@name='Response']/method[@name='waitForData' and count(parameter)=0]"
		[Register ("waitForData", "()V", "GetWaitForDataHandler")]
		public virtual unsafe void WaitForData ()
		{
			// Signature ()V: no parameters, no return value.
			const string __id = "waitForData.()V";
			// null for the argument pointer, since there is nothing to pack; control returns here
			// once the Java method returns or throws.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}
}
