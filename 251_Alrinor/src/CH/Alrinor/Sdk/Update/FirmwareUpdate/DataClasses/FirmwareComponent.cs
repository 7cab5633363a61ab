/*
 * Wraps a Java firmware-component object for managed code through JNI, and lets Java call back
 * into managed subclasses. Each property getter, setter and method turns its arguments into JNI
 * references and calls the matching Java member through the shared `_members` table, using a
 * "name.signature" key. It then wraps the result and deletes any local reference it created. Each
 * `Get…Handler` method lazily builds and caches a delegate to a static `n_…` method; `n_…`
 * resolves the managed peer and runs the C# member, so a managed override answers calls made from
 * Java. `Component` and `ErrorObject` read and write Java fields directly rather than calling
 * methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses {
	/// <summary>
	/// Binds this C# type to the Java class of that name. `DoNotGenerateAcw=true` means no Java
	/// wrapper class is produced for this type, so the existing Java class is used as is.
	/// </summary>
	[Register ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponent", DoNotGenerateAcw=true)]
	public class FirmwareComponent : Java.Lang.Object {

		/// <summary>
		/// Starts the base with no handle. If a handle already exists when the body runs, the Java
		/// peer is already bound and the method returns. Otherwise it creates a new Java object
		/// through the "()V" constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe FirmwareComponent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// `GetType()` is passed rather than this class, so a managed subclass gets an instance
			// of its own Java type and not of the base class.
			JniObjectReference native_ctor = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is stored before `FinishCreateInstance` runs because that step looks up
			// this peer by its handle. `TransferLocalRef` lets the peer take over the local
			// reference and release it.
			SetHandle (native_ctor.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above, after the managed peer is
			// bound to it.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached callback delegate for `getBinaries`. It stays null until the runtime first asks
		/// for the handler.
		/// </summary>
		static Delegate cb_getBinaries;
#pragma warning disable 0169
		/// <summary>
		/// Named in the `Register` attribute on the `Binaries` getter. The runtime calls it to get
		/// the delegate it binds for Java calls into an override. The first call builds the
		/// delegate with `JNINativeWrapper.CreateDelegate`, and later calls return the cached one.
		/// </summary>
		static Delegate GetGetBinariesHandler ()
		{
			if (cb_getBinaries == null)
				cb_getBinaries = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBinaries);
			return cb_getBinaries;
		}

		/// <summary>
		/// Entry point for Java calls. It resolves the managed peer from the borrowed `this`
		/// reference (`DoNotTransfer`, so the reference is not released here) and reads `Binaries`,
		/// which may run a managed override. It returns the list as a new local reference that the
		/// Java caller receives.
		/// </summary>
		static IntPtr n_GetBinaries (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.ToLocalJniHandle (__this.Binaries);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate for `setBinaries`, built on first request by the handler below.
		/// </summary>
		static Delegate cb_setBinaries_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetSetBinaries_Ljava_util_List_Handler ()
		{
			if (cb_setBinaries_Ljava_util_List_ == null)
				cb_setBinaries_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBinaries_Ljava_util_List_);
			return cb_setBinaries_Ljava_util_List_;
		}

		/// <summary>
		/// Wraps the incoming `java.util.List` with `DoNotTransfer` because the Java caller still
		/// owns `native_p0`. It then assigns the list through the property, so an overriding setter
		/// sees the value.
		/// </summary>
		static void n_SetBinaries_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> p0 = JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Binaries = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both accessors go through JNI on every access, and nothing is cached on the managed
		/// side. When this object is a managed subclass, `InvokeVirtual…` calls the Java method
		/// non-virtually, so `base.Binaries` inside an override reaches the Java implementation
		/// instead of looping back into the override.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> Binaries {
			[Register ("getBinaries", "()Ljava/util/List;", "GetGetBinariesHandler")]
			get {
				// `TransferLocalRef` hands the returned local reference to the list wrapper, so no
				// explicit delete is needed here.
				return JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBinaries.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setBinaries", "(Ljava/util/List;)V", "GetSetBinaries_Ljava_util_List_Handler")]
			set {
				// Converts the managed list into a Java list local reference, which must be
				// released after the call.
				IntPtr native_value = JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.ToLocalJniHandle (value);
				try {
					// `setBinaries` takes exactly one argument, so a single stack slot is enough.
					// It lives until the setter returns, which covers the Java call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setBinaries.(Ljava/util/List;)V", this, __args);
				} finally {
					// Runs even when the Java call throws, so the local reference created above is
					// always released.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for `getComponentVersions`, null until first requested.
		/// </summary>
		static Delegate cb_getComponentVersions;
#pragma warning disable 0169
		static Delegate GetGetComponentVersionsHandler ()
		{
			if (cb_getComponentVersions == null)
				cb_getComponentVersions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetComponentVersions);
			return cb_getComponentVersions;
		}

		static IntPtr n_GetComponentVersions (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a new local reference for the Java caller, in the
			// same way as `n_GetBinaries`.
			return JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion>.ToLocalJniHandle (__this.ComponentVersions);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only on the managed side: only `getComponentVersions` is mapped, with no setter.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> ComponentVersions {
			[Register ("getComponentVersions", "()Ljava/util/List;", "GetGetComponentVersionsHandler")]
			get {
				return JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getComponentVersions.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getCurrentVersion`.
		/// </summary>
		static Delegate cb_getCurrentVersion;
#pragma warning disable 0169
		static Delegate GetGetCurrentVersionHandler ()
		{
			if (cb_getCurrentVersion == null)
				cb_getCurrentVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentVersion);
			return cb_getCurrentVersion;
		}

		static IntPtr n_GetCurrentVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `JNIEnv.NewString` creates a Java string local reference from the managed value,
			// which is returned to the Java caller.
			return JNIEnv.NewString (__this.CurrentVersion);
		}
#pragma warning restore 0169

		static Delegate cb_setCurrentVersion_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCurrentVersion_Ljava_lang_String_Handler ()
		{
			if (cb_setCurrentVersion_Ljava_lang_String_ == null)
				cb_setCurrentVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentVersion_Ljava_lang_String_);
			return cb_setCurrentVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string without taking ownership, then assigns it through the
		/// property so an override receives it.
		/// </summary>
		static void n_SetCurrentVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CurrentVersion = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java `getCurrentVersion` and `setCurrentVersion` pair. The getter converts
		/// the returned Java string and releases its local reference through `TransferLocalRef`.
		/// </summary>
		public virtual unsafe string CurrentVersion {
			[Register ("getCurrentVersion", "()Ljava/lang/String;", "GetGetCurrentVersionHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrentVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setCurrentVersion", "(Ljava/lang/String;)V", "GetSetCurrentVersion_Ljava_lang_String_Handler")]
			set {
				// The new Java string is a local reference owned by this setter, and the `finally`
				// below deletes it after the call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentVersion.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java field `component` directly instead of calling a method. No
		/// virtual dispatch and no callback handler are involved, so subclasses cannot intercept
		/// it.
		/// </summary>
		[Register ("component")]
		public global::Org.Json.JSONObject Component {
			get {
				// Reads the field's current object reference and wraps it as a `JSONObject` peer,
				// handing over the local reference.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (_members.InstanceFields.GetObjectValue ("component.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Creates a local reference for the new value, which `SetValue` stores into the
				// field. The `finally` then releases the temporary reference, while the field
				// keeps its own reference on the Java side.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("component.Lorg/json/JSONObject;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for `getIdentifier`.
		/// </summary>
		static Delegate cb_getIdentifier;
#pragma warning disable 0169
		static Delegate GetGetIdentifierHandler ()
		{
			if (cb_getIdentifier == null)
				cb_getIdentifier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIdentifier);
			return cb_getIdentifier;
		}

		static IntPtr n_GetIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Identifier);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getIdentifier` on each access.
		/// </summary>
		public virtual unsafe string Identifier {
			[Register ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getIdentifier.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getLastAvailableComponentVersion`.
		/// </summary>
		static Delegate cb_getLastAvailableComponentVersion;
#pragma warning disable 0169
		static Delegate GetGetLastAvailableComponentVersionHandler ()
		{
			if (cb_getLastAvailableComponentVersion == null)
				cb_getLastAvailableComponentVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLastAvailableComponentVersion);
			return cb_getLastAvailableComponentVersion;
		}

		static IntPtr n_GetLastAvailableComponentVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Java object behind the managed result, for the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.LastAvailableComponentVersion);
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps the returned Java object as a `FirmwareComponentVersion` peer through `GetObject`,
		/// with ownership of the local reference transferred.
		/// </summary>
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion LastAvailableComponentVersion {
			[Register ("getLastAvailableComponentVersion", "()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", "GetGetLastAvailableComponentVersionHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getLastAvailableComponentVersion.()Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getName`.
		/// </summary>
		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getName` on each access.
		/// </summary>
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getSerialCommand`.
		/// </summary>
		static Delegate cb_getSerialCommand;
#pragma warning disable 0169
		static Delegate GetGetSerialCommandHandler ()
		{
			if (cb_getSerialCommand == null)
				cb_getSerialCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialCommand);
			return cb_getSerialCommand;
		}

		static IntPtr n_GetSerialCommand (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SerialCommand);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getSerialCommand` on each access.
		/// </summary>
		public virtual unsafe string SerialCommand {
			[Register ("getSerialCommand", "()Ljava/lang/String;", "GetGetSerialCommandHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSerialCommand.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getSerialFrom`.
		/// </summary>
		static Delegate cb_getSerialFrom;
#pragma warning disable 0169
		static Delegate GetGetSerialFromHandler ()
		{
			if (cb_getSerialFrom == null)
				cb_getSerialFrom = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialFrom);
			return cb_getSerialFrom;
		}

		static IntPtr n_GetSerialFrom (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SerialFrom);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getSerialFrom` on each access.
		/// </summary>
		public virtual unsafe string SerialFrom {
			[Register ("getSerialFrom", "()Ljava/lang/String;", "GetGetSerialFromHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSerialFrom.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getSerialRange`.
		/// </summary>
		static Delegate cb_getSerialRange;
#pragma warning disable 0169
		static Delegate GetGetSerialRangeHandler ()
		{
			if (cb_getSerialRange == null)
				cb_getSerialRange = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialRange);
			return cb_getSerialRange;
		}

		static IntPtr n_GetSerialRange (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SerialRange);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only `SerialRange` peer wrapped from the object returned by the Java
		/// `getSerialRange`.
		/// </summary>
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.SerialRange SerialRange {
			[Register ("getSerialRange", "()Lch/alrinor/sdk/update/FirmwareUpdate/SerialRange;", "GetGetSerialRangeHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.SerialRange> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSerialRange.()Lch/alrinor/sdk/update/FirmwareUpdate/SerialRange;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getSerialTo`.
		/// </summary>
		static Delegate cb_getSerialTo;
#pragma warning disable 0169
		static Delegate GetGetSerialToHandler ()
		{
			if (cb_getSerialTo == null)
				cb_getSerialTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialTo);
			return cb_getSerialTo;
		}

		static IntPtr n_GetSerialTo (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SerialTo);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getSerialTo` on each access.
		/// </summary>
		public virtual unsafe string SerialTo {
			[Register ("getSerialTo", "()Ljava/lang/String;", "GetGetSerialToHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSerialTo.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getVersionCommand`.
		/// </summary>
		static Delegate cb_getVersionCommand;
#pragma warning disable 0169
		static Delegate GetGetVersionCommandHandler ()
		{
			if (cb_getVersionCommand == null)
				cb_getVersionCommand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionCommand);
			return cb_getVersionCommand;
		}

		static IntPtr n_GetVersionCommand (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.VersionCommand);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only string that calls the Java `getVersionCommand` on each access.
		/// </summary>
		public virtual unsafe string VersionCommand {
			[Register ("getVersionCommand", "()Ljava/lang/String;", "GetGetVersionCommandHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getVersionCommand.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getCurrentComponentVersion(String)`. The handler's
		/// delegate type takes three pointers because of the one string argument.
		/// </summary>
		static Delegate cb_getCurrentComponentVersion_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetCurrentComponentVersion_Ljava_lang_String_Handler ()
		{
			if (cb_getCurrentComponentVersion_Ljava_lang_String_ == null)
				cb_getCurrentComponentVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetCurrentComponentVersion_Ljava_lang_String_);
			return cb_getCurrentComponentVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument, then calls the managed `GetCurrentComponentVersion`
		/// so an override is honoured. It hands back the result as a local reference.
		/// </summary>
		static IntPtr n_GetCurrentComponentVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetCurrentComponentVersion (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes `p0` as a new Java string to `getCurrentComponentVersion` and wraps the returned
		/// object. The string's local reference is deleted in `finally` whether the call returns or
		/// throws.
		/// </summary>
		[Register ("getCurrentComponentVersion", "(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", "GetGetCurrentComponentVersion_Ljava_lang_String_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion GetCurrentComponentVersion (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrentComponentVersion.(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", this, __args);
				// The result's local reference is handed to the wrapper. The argument string is
				// handled separately by the `finally` block.
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for `getNextComponentVersion(String)`.
		/// </summary>
		static Delegate cb_getNextComponentVersion_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetNextComponentVersion_Ljava_lang_String_Handler ()
		{
			if (cb_getNextComponentVersion_Ljava_lang_String_ == null)
				cb_getNextComponentVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetNextComponentVersion_Ljava_lang_String_);
			return cb_getNextComponentVersion_Ljava_lang_String_;
		}

		static IntPtr n_GetNextComponentVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetNextComponentVersion (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same argument and result handling as `GetCurrentComponentVersion`, but calls
		/// the Java `getNextComponentVersion`.
		/// </summary>
		[Register ("getNextComponentVersion", "(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", "GetGetNextComponentVersion_Ljava_lang_String_Handler")]
		public virtual unsafe global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion GetNextComponentVersion (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getNextComponentVersion.(Ljava/lang/String;)Lch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion;", this, __args);
				return global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for `initComponent`. Its delegate returns `bool` to match the
		/// Java `Z` return type.
		/// </summary>
		static Delegate cb_initComponent;
#pragma warning disable 0169
		static Delegate GetInitComponentHandler ()
		{
			if (cb_initComponent == null)
				cb_initComponent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_InitComponent);
			return cb_initComponent;
		}

		static bool n_InitComponent (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InitComponent ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java `initComponent` and returns its boolean. It takes no arguments, so a null
		/// argument pointer is passed.
		/// </summary>
		[Register ("initComponent", "()Z", "GetInitComponentHandler")]
		public virtual unsafe bool InitComponent ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("initComponent.()Z", this, null);
		}

		/// <summary>
		/// Cached callback delegate for `isNumeric(String)`.
		/// </summary>
		static Delegate cb_isNumeric_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsNumeric_Ljava_lang_String_Handler ()
		{
			if (cb_isNumeric_Ljava_lang_String_ == null)
				cb_isNumeric_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsNumeric_Ljava_lang_String_);
			return cb_isNumeric_Ljava_lang_String_;
		}

		static bool n_IsNumeric_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.IsNumeric (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends `p0` to the Java `isNumeric` as a new string local reference, which is deleted in
		/// `finally`, and returns the Java boolean unchanged.
		/// </summary>
		[Register ("isNumeric", "(Ljava/lang/String;)Z", "GetIsNumeric_Ljava_lang_String_Handler")]
		public virtual unsafe bool IsNumeric (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNumeric.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for `validateJsonKey(String)`.
		/// </summary>
		static Delegate cb_validateJsonKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetValidateJsonKey_Ljava_lang_String_Handler ()
		{
			if (cb_validateJsonKey_Ljava_lang_String_ == null)
				cb_validateJsonKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ValidateJsonKey_Ljava_lang_String_);
			return cb_validateJsonKey_Ljava_lang_String_;
		}

		static bool n_ValidateJsonKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.ValidateJsonKey (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends `p0` to the Java `validateJsonKey` and returns its boolean. The temporary string
		/// reference is released in `finally`.
		/// </summary>
		[Register ("validateJsonKey", "(Ljava/lang/String;)Z", "GetValidateJsonKey_Ljava_lang_String_Handler")]
		public virtual unsafe bool ValidateJsonKey (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("validateJsonKey.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Direct access to the Java field `errorObject`. Its C# type lives in a namespace that
		/// differs from the Java package named in the field signature, so the Register mapping, not
		/// the namespace, decides the Java type.
		/// </summary>
		[Register ("errorObject")]
		public global::Alrinor.Disto.ErrorHandling.ErrorObject ErrorObject {
			get {
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject> (_members.InstanceFields.GetObjectValue ("errorObject.Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Uses the same temporary-local-reference pattern as the `Component` setter:
				// create the reference, store it in the field, then delete it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("errorObject.Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// JNI member table shared by every instance of this class. It is keyed by the Java class
		/// name, and each member above resolves its Java method or field through it with a
		/// "name.signature" string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponent", typeof (FirmwareComponent));

		/// <summary>
		/// Handle of the Java class, taken from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base `Java.Lang.Object` this class's member table, so inherited operations act
		/// on the right Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// The Java class handle of this class, returned to the base `Java.Lang.Object`.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The managed type bound to this Java class, taken from the member table.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object. `transfer` decides
		/// whether this peer takes ownership of `javaReference`.
		/// </summary>
		protected FirmwareComponent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object through its `(JSONObject)` constructor. If a handle already
		/// exists, the method returns at once, as the parameterless constructor does.
		/// </summary>
		[Register (".ctor", "(Lorg/json/JSONObject;)V", "")]
		public unsafe FirmwareComponent (global::Org.Json.JSONObject p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes `p0`'s existing handle, or `IntPtr.Zero` when `p0` is null. No new reference
			// is created here, so nothing needs deleting afterwards.
			__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JniObjectReference native_ctor = _members.InstanceMethods.StartCreateInstance ("(Lorg/json/JSONObject;)V", GetType (), __args);
			// Binds the new Java object to this peer before `FinishCreateInstance` runs the
			// constructor with the same arguments.
			SetHandle (native_ctor.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lorg/json/JSONObject;)V", this, __args);
		}

	}
}
