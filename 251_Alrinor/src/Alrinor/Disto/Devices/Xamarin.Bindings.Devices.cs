/*
 * Lets managed code call a Java object whose class extends the abstract Java type
 * ch/alrinor/sdk/Devices/Device when no managed subclass wraps it. Every member routes through one
 * shared JniPeerMembers table and is looked up by a "name.signature" id string. The
 * InvokeAbstract* calls dispatch virtually, so the Java object's own implementation runs. Java
 * arguments are built as JNI handles. Temporary local references created for strings and lists are
 * deleted in finally blocks. Returned references are wrapped or copied into managed values that
 * take over the local reference.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Devices {
	[global::Android.Runtime.RegisterAttribute ("ch/alrinor/sdk/Devices/Device", DoNotGenerateAcw=true)]
	internal class DeviceInvoker : Alrinor.Disto.Devices.Device {
		/// <summary>
		/// Static and shared by every DeviceInvoker instance; binds the Java class name to this
		/// managed type, and every member below looks up its Java method through it by id string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("ch/alrinor/sdk/Devices/Device", typeof (DeviceInvoker));

		/// <summary>
		/// Wraps an existing Java reference rather than creating a Java object; transfer tells the
		/// base class whether it takes ownership of that handle.
		/// </summary>
		public DeviceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Points the base Java.Lang.Object machinery at the shared member table instead of one
		/// keyed on the abstract base type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns DeviceInvoker's own type as recorded in _members.
		/// </summary>
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='getModelValue' and count(parameter)=0]"
		public override unsafe bool ModelValue {
			[Register ("getModelValue", "()Z", "GetGetModelValueHandler")]
			get {
				// The id is the Java method name, a dot, then its JNI signature; "()Z" means no
				// parameters and a boolean result.
				const string __id = "getModelValue.()Z";
				// No arguments are needed, so null is passed for the argument pointer.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='assignConnectionManager' and count(parameter)=0]"
		[Register ("assignConnectionManager", "()V", "GetAssignConnectionManagerHandler")]
		protected override unsafe void AssignConnectionManager ()
		{
			// "()V" means no parameters and no result; the call exists only for its effect on the
			// Java side.
			const string __id = "assignConnectionManager.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler")]
		public override unsafe void Connect ()
		{
			const string __id = "connect.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='getAvailableCommands' and count(parameter)=0]"
		[Register ("getAvailableCommands", "()[Ljava/lang/String;", "GetGetAvailableCommandsHandler")]
		public override unsafe string[] GetAvailableCommands ()
		{
			const string __id = "getAvailableCommands.()[Ljava/lang/String;";
			try {
				// The Java method returns a String[] reference. GetArray copies it into a new
				// managed string[], and TransferLocalRef lets it release the local reference the
				// call produced.
				return (string[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='onConnected' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.connection.BaseConnectionManager']]"
		[Register ("onConnected", "(Lch/alrinor/sdk/connection/BaseConnectionManager;)V", "GetOnConnected_Lch_alrinor_sdk_connection_BaseConnectionManager_Handler")]
		public override unsafe void OnConnected (global::CH.Alrinor.Sdk.Connection.BaseConnectionManager p0)
		{
			const string __id = "onConnected.(Lch/alrinor/sdk/connection/BaseConnectionManager;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null manager is passed as IntPtr.Zero so Java receives null; otherwise the cast to
			// Java.Lang.Object exposes the underlying JNI handle.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='registerReceivers' and count(parameter)=0]"
		[Register ("registerReceivers", "()V", "GetRegisterReceiversHandler")]
		public override unsafe void RegisterReceivers ()
		{
			const string __id = "registerReceivers.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='sendCommand' and count(parameter)=1 and parameter[1][@type='ch.alrinor.sdk.Types.Commands']]"
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_Handler")]
		public override unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (Types.Commands p0)
		{
			const string __id = "sendCommand.(Lch/alrinor/sdk/Types$Commands;)Lch/alrinor/sdk/commands/response/Response;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The Types$Commands value is a Java object, so it travels as a reference handle like
			// any other object, with null mapped to IntPtr.Zero.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// GetObject wraps the returned Response reference in a managed peer and takes over the
			// local reference through TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='sendCommand' and count(parameter)=2 and parameter[1][@type='ch.alrinor.sdk.Types.Commands'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("sendCommand", "(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Lch_alrinor_sdk_Types_Commands_Ljava_util_List_Handler")]
		public override unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (Types.Commands p0, global::System.Collections.Generic.IList<string> p1)
		{
			const string __id = "sendCommand.(Lch/alrinor/sdk/Types$Commands;Ljava/util/List;)Lch/alrinor/sdk/commands/response/Response;";
			// Copies the managed list into a new Java list and holds it by a local reference that
			// this method owns.
			IntPtr native_p1 = JavaList<string>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so the temporary list reference never
				// outlives this call.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='sendCommand' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("sendCommand", "(Ljava/lang/String;J)Lch/alrinor/sdk/commands/response/Response;", "GetSendCommand_Ljava_lang_String_JHandler")]
		public override unsafe global::CH.Alrinor.Sdk.Commands.Response.Response SendCommand (string p0, long p1)
		{
			const string __id = "sendCommand.(Ljava/lang/String;J)Lch/alrinor/sdk/commands/response/Response;";
			// Creates a new Java string from p0 as a local reference owned by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A long maps directly to JNI "J" (64-bit), so it is passed by value with no
				// conversion or cleanup.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Commands.Response.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string on both the normal and the exception path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.Devices']/class[@name='Device']/method[@name='setConnectionParameters' and count(parameter)=0]"
		[Register ("setConnectionParameters", "()V", "GetSetConnectionParametersHandler")]
		protected override unsafe void SetConnectionParameters ()
		{
			// Forwarded like the other no-argument void members. Because the override is
			// protected, only subclasses and the Java side reach it.
			const string __id = "setConnectionParameters.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
