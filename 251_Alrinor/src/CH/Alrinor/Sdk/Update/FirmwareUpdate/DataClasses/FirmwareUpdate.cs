/*
 * Binds a Java class to managed code over JNI. Several public Java fields are read and written
 * directly, including a list of errors and a JSON object. The other members call Java getters, a
 * changelog setter, and a validity check. Three constructors create the Java object. Each one
 * turns its arguments into local references, runs the Java constructor, binds the new handle to
 * this wrapper, and then deletes those references. Every accessor shares the static _members
 * table. The n_ callbacks and their cached delegates let Java reach managed overrides of the
 * virtual properties.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;
using Java.Interop;
namespace CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses {
	[global::Android.Runtime.RegisterAttribute ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate", DoNotGenerateAcw=true)]
	public class FirmwareUpdate : global::Java.Lang.Object {

		/// <summary>
		/// Every field and method key in this class is resolved against this one Java class path.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareUpdate", typeof (FirmwareUpdate));

		[global::Android.Runtime.RegisterAttribute ("errors")]
		public System.Collections.IList Errors {
			get {
				// The Java List comes back wrapped as a non-generic IList, and FromJniHandle takes
				// over the local reference. The elements are not typed here, so callers must cast
				// each item.
				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("errors.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Makes a local reference to a Java list for the assigned collection, or a zero
				// handle for null. It is deleted in finally, because the field holds the list
				// itself.
				IntPtr native_value = Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("errors.Ljava/util/List;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.RegisterAttribute ("forCurrentVersion")]
		public string ForCurrentVersion {
			get {
				// GetString converts the Java string and releases the local reference. A null
				// field gives null.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("forCurrentVersion.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value becomes a zero handle, which writes Java null into the field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("forCurrentVersion.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::Android.Runtime.RegisterAttribute ("productIdentifier")]
		public string ProductIdentifier {
			get {
				// Same string-field pattern as ForCurrentVersion, for the productIdentifier field.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("productIdentifier.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("productIdentifier.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.RegisterAttribute ("productInfoJSon")]
		public global::Org.Json.JSONObject ProductInfoJSon {
			get {
				// The object read follows the JSON pattern: TransferLocalRef gives the reference
				// to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(_members.InstanceFields.GetObjectValue ("productInfoJSon.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("productInfoJSon.Lorg/json/JSONObject;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports to the Java.Lang.Object base the Java class and
		/// managed type held in _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object handle that already exists; transfer decides who releases it.
		/// </summary>
		protected FirmwareUpdate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe FirmwareUpdate () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A bound handle means the Java object already exists, so construction is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The signature "()V" takes no arguments, so null is passed as the argument array.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/List;)V", "")]
		public unsafe FirmwareUpdate (string p0, string p1, string p2, string p3, System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Java signature fixes the order: four strings, then a list. The names p0 to p3
			// carry no meaning of their own, so their order must match the Java constructor.
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/List;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// A null string becomes a zero handle, so Java receives null for that argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			// Turns the managed FirmwareBinary list into a local reference to a Java list; null
			// gives a zero handle.
			IntPtr native_p4 = Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.ToLocalJniHandle (p4);
			try {
				// Five slots, one per parameter, filled in the same order as __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				// Start, SetHandle, Finish must run in this order so the new Java object is bound
				// to this wrapper before creation completes.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// All five argument references are deleted whether construction succeeds or
				// throws. The new object is kept by SetHandle, not by these references.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;)V", "")]
		public unsafe FirmwareUpdate (string p0, string p1, System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Shorter form with two strings and the binary list. It follows the same create, bind,
			// delete steps as the five-argument constructor.
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The list argument is converted last, to match its third position in the signature.
			IntPtr native_p2 = Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Created on the first request by GetGetBinariesHandler and reused afterwards.
		/// </summary>
		static Delegate cb_getBinaries;
#pragma warning disable 0169
		static Delegate GetGetBinariesHandler ()
		{
			if (cb_getBinaries == null)
				cb_getBinaries = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBinaries);
			return cb_getBinaries;
		}

		/// <summary>
		/// Runs when Java calls getBinaries on an object whose managed peer overrides Binaries. The
		/// managed list becomes a Java list local reference that is returned to the caller.
		/// </summary>
		static IntPtr n_GetBinaries (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.ToLocalJniHandle (__this.Binaries);
		}
#pragma warning restore 0169

		public virtual unsafe global::System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary> Binaries {
			[global::Android.Runtime.RegisterAttribute ("getBinaries", "()Ljava/util/List;", "GetGetBinariesHandler")]
			get {
				// The returned Java list is wrapped as a typed IList of FirmwareBinary, and
				// TransferLocalRef hands the reference to that wrapper.
				return global::Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareBinary>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBinaries.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getBrandIdentifier;
#pragma warning disable 0169
		static Delegate GetGetBrandIdentifierHandler ()
		{
			if (cb_getBrandIdentifier == null)
				cb_getBrandIdentifier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBrandIdentifier);
			return cb_getBrandIdentifier;
		}

		static IntPtr n_GetBrandIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BrandIdentifier);
		}
#pragma warning restore 0169

		public virtual unsafe string BrandIdentifier {
			[global::Android.Runtime.RegisterAttribute ("getBrandIdentifier", "()Ljava/lang/String;", "GetGetBrandIdentifierHandler")]
			get {
				// Calls getBrandIdentifier virtually. A null Java result gives null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBrandIdentifier.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getChangelog;
#pragma warning disable 0169
		static Delegate GetGetChangelogHandler ()
		{
			if (cb_getChangelog == null)
				cb_getChangelog = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChangelog);
			return cb_getChangelog;
		}

		static IntPtr n_GetChangelog (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Changelog);
		}
#pragma warning restore 0169

		static Delegate cb_setChangelog_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetChangelog_Ljava_lang_String_Handler ()
		{
			if (cb_setChangelog_Ljava_lang_String_ == null)
				cb_setChangelog_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetChangelog_Ljava_lang_String_);
			return cb_setChangelog_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls setChangelog on an overriding peer. The string argument stays owned by Java
		/// (DoNotTransfer), and it is converted and passed to the managed Changelog setter, which
		/// may itself be overridden.
		/// </summary>
		static void n_SetChangelog_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Changelog = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Changelog is the only method-backed property here with a setter, which is why it has
		/// both a getter callback and a setter callback.
		/// </summary>
		public virtual unsafe string Changelog {
			[global::Android.Runtime.RegisterAttribute ("getChangelog", "()Ljava/lang/String;", "GetGetChangelogHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getChangelog.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.RegisterAttribute ("setChangelog", "(Ljava/lang/String;)V", "GetSetChangelog_Ljava_lang_String_Handler")]
			set {
				// The value goes to Java setChangelog as a temporary local string reference. The
				// finally block deletes it after the call returns or throws.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setChangelog.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate cb_getComponents;
#pragma warning disable 0169
		static Delegate GetGetComponentsHandler ()
		{
			if (cb_getComponents == null)
				cb_getComponents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetComponents);
			return cb_getComponents;
		}

		static IntPtr n_GetComponents (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed Components list to a Java list reference so it can be returned
			// to the Java caller.
			return Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent>.ToLocalJniHandle (__this.Components);
		}
#pragma warning restore 0169

		public virtual unsafe global::System.Collections.Generic.IList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent> Components {
			[global::Android.Runtime.RegisterAttribute ("getComponents", "()Ljava/util/List;", "GetGetComponentsHandler")]
			get {
				// Wraps the Java list from getComponents as a typed IList of FirmwareComponent.
				return global::Android.Runtime.JavaList<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponent>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getComponents.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isValid;
#pragma warning disable 0169
		static Delegate GetIsValidHandler ()
		{
			if (cb_isValid == null)
				cb_isValid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsValid);
			return cb_isValid;
		}

		/// <summary>
		/// The result is a boolean, so, unlike the list and string callbacks, no JNI reference is
		/// created.
		/// </summary>
		static bool n_IsValid (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsValid;
		}
#pragma warning restore 0169

		public virtual unsafe bool IsValid {
			[global::Android.Runtime.RegisterAttribute ("isValid", "()Z", "GetIsValidHandler")]
			get {
				// Calls the Java isValid method virtually with no arguments; the validity rule
				// lives on the Java side.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isValid.()Z", this, null);
			}
		}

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
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		public virtual unsafe string Name {
			[global::Android.Runtime.RegisterAttribute ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				// Calls getName virtually. TransferLocalRef lets GetString release the returned
				// reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This static field belongs to this class alone. The getVersion callback cached in
		/// FirmwareComponentVersion is a separate field.
		/// </summary>
		static Delegate cb_getVersion;
#pragma warning disable 0169
		static Delegate GetGetVersionHandler ()
		{
			if (cb_getVersion == null)
				cb_getVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersion);
			return cb_getVersion;
		}

		static IntPtr n_GetVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Version);
		}
#pragma warning restore 0169

		public virtual unsafe string Version {
			[global::Android.Runtime.RegisterAttribute ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
			get {
				// Calls the Java getVersion virtually. A null Java result gives null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
