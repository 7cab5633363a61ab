/*
 * Exposes a Java class to managed code through JNI. Each member either reads or writes a Java
 * field by its "name.signature" key, or calls the Java method of the same name on the peer object.
 * The static _members table holds the Java class reference and the field and method lookups that
 * every accessor shares. For each virtual member, an n_ method and a lazily cached delegate let
 * Java call back into a managed override. The n_ method turns the Java this pointer into the
 * managed peer and converts the result for Java. Local JNI references made for arguments are
 * deleted in finally blocks after each call.
 */
using Android.Runtime;
using System;
using Java.Interop;
namespace CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses {
	[global::Android.Runtime.RegisterAttribute ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion", DoNotGenerateAcw=true)]
	public class FirmwareComponentVersion : global::Java.Lang.Object {

		/// <summary>
		/// Keyed by the Java class path in the Register attribute above. Every field and method key
		/// below is resolved against this one class, so the path and each name and signature must
		/// match the Java class exactly, or the lookup fails at run time.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/FirmwareComponentVersion", typeof (FirmwareComponentVersion));

		[global::Android.Runtime.RegisterAttribute ("componentVersion")]
		public global::Org.Json.JSONObject ComponentVersion {
			get {
				// The field read returns a new local reference. TransferLocalRef hands it to the
				// returned wrapper, so it is released there and not leaked. A null Java field
				// gives a zero handle and so a null result.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(_members.InstanceFields.GetObjectValue ("componentVersion.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Makes a local reference for the assigned object; null gives a zero handle and
				// stores Java null. The Java field keeps the object itself, so the temporary
				// reference is deleted in finally even when SetValue throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("componentVersion.Lorg/json/JSONObject;", this, new JniObjectReference (native_value));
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

		[global::Android.Runtime.RegisterAttribute ("error")]
		public global::Alrinor.Disto.ErrorHandling.ErrorObject Error {
			get {
				// Same read pattern as ComponentVersion. Here the signature names the ErrorObject
				// class, and it must match the Java field's declared type.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.ErrorHandling.ErrorObject>(_members.InstanceFields.GetObjectValue ("error.Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("error.Lch/alrinor/sdk/ErrorHandling/ErrorObject;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::Android.Runtime.RegisterAttribute ("urlStr")]
		public string UrlStr {
			get {
				// A string field is converted with GetString rather than wrapped, and
				// TransferLocalRef releases the local reference that the read returned.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("urlStr.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString turns a null value into a zero handle, which writes Java null into the
				// field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("urlStr.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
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
		/// Wraps a Java object handle that already exists; transfer tells the base class whether
		/// this wrapper takes ownership of that reference.
		/// </summary>
		protected FirmwareComponentVersion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lorg/json/JSONObject;)V", "")]
		public unsafe FirmwareComponentVersion (global::Org.Json.JSONObject p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lorg/json/JSONObject;)V";

			// If a handle is already bound, the Java constructor has already run, so it is not run
			// a second time.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// One argument slot, matching the single parameter in the signature
			// "(Lorg/json/JSONObject;)V".
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null JSON argument is passed as a zero handle, that is, Java null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The order here is required: StartCreateInstance builds the Java object, SetHandle
			// binds its reference to this wrapper, and FinishCreateInstance completes the pairing.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of getFilesize. It is created on the first request
		/// and reused afterwards.
		/// </summary>
		static Delegate cb_getFilesize;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the Filesize getter, which is how the runtime finds
		/// it when registering native methods.
		/// </summary>
		static Delegate GetGetFilesizeHandler ()
		{
			if (cb_getFilesize == null)
				cb_getFilesize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFilesize);
			return cb_getFilesize;
		}

		/// <summary>
		/// Runs when Java calls getFilesize on an object whose managed peer overrides Filesize.
		/// DoNotTransfer leaves Java's this reference untouched, and the managed string goes back
		/// as a new Java string reference.
		/// </summary>
		static IntPtr n_GetFilesize (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Filesize);
		}
#pragma warning restore 0169

		public virtual unsafe string Filesize {
			[global::Android.Runtime.RegisterAttribute ("getFilesize", "()Ljava/lang/String;", "GetGetFilesizeHandler")]
			get {
				// Calls the Java getter virtually. TransferLocalRef lets GetString release the
				// returned reference, and a null Java result gives null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFilesize.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Identifier);
		}
#pragma warning restore 0169

		public virtual unsafe string Identifier {
			[global::Android.Runtime.RegisterAttribute ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler")]
			get {
				// Same call pattern as Filesize, for getIdentifier.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getIdentifier.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getNext;
#pragma warning disable 0169
		static Delegate GetGetNextHandler ()
		{
			if (cb_getNext == null)
				cb_getNext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNext);
			return cb_getNext;
		}

		static IntPtr n_GetNext (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Next);
		}
#pragma warning restore 0169

		public virtual unsafe string Next {
			[global::Android.Runtime.RegisterAttribute ("getNext", "()Ljava/lang/String;", "GetGetNextHandler")]
			get {
				// Same pattern, for getNext.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getNext.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getUrl;
#pragma warning disable 0169
		static Delegate GetGetUrlHandler ()
		{
			if (cb_getUrl == null)
				cb_getUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUrl);
			return cb_getUrl;
		}

		static IntPtr n_GetUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Url);
		}
#pragma warning restore 0169

		public virtual unsafe string Url {
			[global::Android.Runtime.RegisterAttribute ("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
			get {
				// Same pattern, for getUrl.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Version);
		}
#pragma warning restore 0169

		public virtual unsafe string Version {
			[global::Android.Runtime.RegisterAttribute ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
			get {
				// Same pattern, for getVersion.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_initProductVersion;
#pragma warning disable 0169
		static Delegate GetInitProductVersionHandler ()
		{
			if (cb_initProductVersion == null)
				cb_initProductVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_InitProductVersion);
			return cb_initProductVersion;
		}

		/// <summary>
		/// Here a boolean comes back, so, unlike the string callbacks, there is no JNI reference to
		/// create for the result.
		/// </summary>
		static bool n_InitProductVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InitProductVersion ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("initProductVersion", "()Z", "GetInitProductVersionHandler")]
		public virtual unsafe bool InitProductVersion ()
		{
			// No arguments are passed, so null stands for the argument array.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("initProductVersion.()Z", this, null);
		}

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
			global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion __this = global::Java.Lang.Object.GetObject<global::CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses.FirmwareComponentVersion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string argument belongs to the Java caller, so DoNotTransfer converts it without
			// deleting its reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.ValidateJsonKey (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("validateJsonKey", "(Ljava/lang/String;)Z", "GetValidateJsonKey_Ljava_lang_String_Handler")]
		public virtual unsafe bool ValidateJsonKey (string p0)
		{
			// A null p0 becomes a zero handle, which is Java null. The finally block deletes the
			// string's local reference whether the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("validateJsonKey.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
