/*
 * Exposes the static fields and static methods of a Java SDK class, plus its nested InitObject
 * class, to C# through JNI. Each member looks up its JNI field or method ID the first time it is
 * used and caches it in a static IntPtr, where zero means not yet looked up. Later calls reuse
 * that ID. Property reads and writes go straight to the Java static fields on every access, so
 * changes made from Java or from C# are visible to both sides. The name-check methods and the
 * setters copy managed arguments into JNI local references and free them once the call returns.
 * Init is given an Android Context and an InitObject built from a string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Android.Content;

namespace Alrinor.Disto
{
    /// <summary>
    /// DoNotGenerateAcw is set because the Java class already exists in the SDK, so no Java
    /// callable wrapper is generated for this managed type.
    /// </summary>
    [global::Android.Runtime.Register("ch/alrinor/sdk/AlrinorSdk", DoNotGenerateAcw = true)]
    public class AlrinorSdk : global::Java.Lang.Object
    {
        /// <summary>
        /// Holds the JNI class lookup for the Java type name and maps it to this managed type;
        /// class_ref, the Threshold overrides and Version all read from this single instance.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/AlrinorSdk", typeof (AlrinorSdk));

        /// <summary>
        /// The JNI handle of the Java class, used as the target of every static field access and
        /// static method call in this class.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the shared peer-member table so the base Java.Lang.Object uses this class's Java
        /// type rather than java.lang.Object's.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// Tells the binding runtime which Java class this managed type corresponds to, so it can
        /// tell this bound class apart from managed subclasses of it.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass, used for the same bound-versus-subclass
        /// check.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; transfer decides whether
        /// this wrapper takes over the given reference.
        /// </summary>
        protected AlrinorSdk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached JNI field ID for DEBUG. It stays zero until first use, and IDs stay valid while
        /// the Java class is loaded.
        /// </summary>
        static IntPtr debug_jfieldId;

        [Register("DEBUG")]
        public static bool Debug {
            // "Z" is the JNI signature for a Java boolean. Every get makes a fresh JNI read, so
            // the value always reflects the current Java field.
            get {
                if (debug_jfieldId == IntPtr.Zero)
                    debug_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEBUG", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, debug_jfieldId);
            }
            // Performs the same lazy ID lookup as the getter, because either accessor may run
            // first.
            set {
                if (debug_jfieldId == IntPtr.Zero)
                    debug_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEBUG", "Z");
                // Writes the Java static field directly, so Java code in the SDK that reads DEBUG
                // sees the new value at once.
                JNIEnv.SetStaticField (class_ref, debug_jfieldId, value);
            }
        }

        /// <summary>
        /// Like DEBUG, this cached ID is filled on first access by either accessor of Error.
        /// </summary>
        static IntPtr error_jfieldId;

        [Register("ERROR")]
        public static bool Error {
            get {
                if (error_jfieldId == IntPtr.Zero)
                    error_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ERROR", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, error_jfieldId);
            }
            set {
                if (error_jfieldId == IntPtr.Zero)
                    error_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ERROR", "Z");
                JNIEnv.SetStaticField (class_ref, error_jfieldId, value);
            }
        }

        static IntPtr info_jfieldId;

        [Register("INFO")]
        public static bool Info {
            get {
                if (info_jfieldId == IntPtr.Zero)
                    info_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INFO", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, info_jfieldId);
            }
            set {
                if (info_jfieldId == IntPtr.Zero)
                    info_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INFO", "Z");
                JNIEnv.SetStaticField (class_ref, info_jfieldId, value);
            }
        }

        /// <summary>
        /// Cached JNI field ID for the int field LOGLEVEL. Unlike its neighbours, this field uses
        /// the "I" (Java int) signature.
        /// </summary>
        static IntPtr loglevel_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/field[@name='LOGLEVEL']"
        [Register("LOGLEVEL")]
        public static int Loglevel {
            get {
                if (loglevel_jfieldId == IntPtr.Zero)
                    loglevel_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOGLEVEL", "I");
                // Reads the current Java int on every access; nothing is cached on the managed
                // side except the field ID.
                int __ret = JNIEnv.GetStaticIntField (class_ref, loglevel_jfieldId);
                return __ret;
            }
            set {
                if (loglevel_jfieldId == IntPtr.Zero)
                    loglevel_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOGLEVEL", "I");
                // Stores the int as given. This binding does no range checking; any checks happen
                // only in Java code that reads the field.
                JNIEnv.SetStaticField (class_ref, loglevel_jfieldId, value);
            }
        }

        /// <summary>
        /// Cached field ID for METHODCALLEDLOG. SetMethodCalledLog below is a separate Java method
        /// that takes a boolean, and it may act on more than this field alone.
        /// </summary>
        static IntPtr methodcalledlog_jfieldId;

        [Register("METHODCALLEDLOG")]
        public static bool Methodcalledlog {
            get {
                if (methodcalledlog_jfieldId == IntPtr.Zero)
                    methodcalledlog_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "METHODCALLEDLOG", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, methodcalledlog_jfieldId);
            }
            set {
                if (methodcalledlog_jfieldId == IntPtr.Zero)
                    methodcalledlog_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "METHODCALLEDLOG", "Z");
                JNIEnv.SetStaticField (class_ref, methodcalledlog_jfieldId, value);
            }
        }

        static IntPtr verbose_jfieldId;

        [Register("VERBOSE")]
        public static bool Verbose {
            get {
                if (verbose_jfieldId == IntPtr.Zero)
                    verbose_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VERBOSE", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, verbose_jfieldId);
            }
            set {
                if (verbose_jfieldId == IntPtr.Zero)
                    verbose_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VERBOSE", "Z");
                JNIEnv.SetStaticField (class_ref, verbose_jfieldId, value);
            }
        }

        static IntPtr warn_jfieldId;

        [Register("WARN")]
        public static bool Warn {
            get {
                if (warn_jfieldId == IntPtr.Zero)
                    warn_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WARN", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, warn_jfieldId);
            }
            set {
                if (warn_jfieldId == IntPtr.Zero)
                    warn_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WARN", "Z");
                JNIEnv.SetStaticField (class_ref, warn_jfieldId, value);
            }
        }

        /// <summary>
        /// Cached ID for the Java isInit flag. It is read and written like the other flags, so
        /// assigning it from C# changes the Java value without running Init.
        /// </summary>
        static IntPtr isInit_jfieldId;

        [Register("isInit")]
        public static bool IsInit {
            get {
                if (isInit_jfieldId == IntPtr.Zero)
                    isInit_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "isInit", "Z");
                return JNIEnv.GetStaticBooleanField (class_ref, isInit_jfieldId);
            }
            set {
                if (isInit_jfieldId == IntPtr.Zero)
                    isInit_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "isInit", "Z");
                JNIEnv.SetStaticField (class_ref, isInit_jfieldId, value);
            }
        }

        /// <summary>
        /// Cached JNI method ID for setMethodCalledLog, with the signature (Z)V: one boolean in,
        /// void out.
        /// </summary>
        static IntPtr SetMethodCalledLogMethodCalledLog_Z_Handler_;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='setMethodCalledLog' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("setMethodCalledLog", "(Z)V", "")]
        public static void SetMethodCalledLog (bool p0)
        {
            // Method IDs are looked up against class_ref with the exact JNI signature. A name or
            // signature mismatch fails here, before any call is made.
            if (SetMethodCalledLogMethodCalledLog_Z_Handler_ == IntPtr.Zero)
                SetMethodCalledLogMethodCalledLog_Z_Handler_ = JNIEnv.GetStaticMethodID (class_ref, "setMethodCalledLog", "(Z)V");

            // The bool is wrapped in a JValue so it is passed as a JNI jboolean argument.
            JNIEnv.CallStaticVoidMethod  (class_ref, SetMethodCalledLogMethodCalledLog_Z_Handler_, new JValue (p0));
        }

        /// <summary>
        /// Reads the SDK version string by calling the Java static getVersion method on every
        /// access; the result is not cached.
        /// </summary>
        public static unsafe string Version {
            // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='getVersion' and count(parameter)=0]"
            [Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
            get {
                
                // JniPeerMembers keys methods by "name.signature". This string must match the Java
                // method exactly, or the lookup fails.
                const string __id = "getVersion.()Ljava/lang/String;";
                // The returned local reference is handed to GetString with TransferLocalRef, which
                // converts it to a managed string and releases the reference.
                return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached method ID for setLogLevel(int). This path calls the Java setter method, while the
        /// Loglevel property writes the LOGLEVEL field directly.
        /// </summary>
        static IntPtr SetLogLevel_IHandler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setLogLevel", "(I)V", "")]
        public static void SetLogLevel (int p0)
        {
            if (SetLogLevel_IHandler == IntPtr.Zero)
                SetLogLevel_IHandler = JNIEnv.GetStaticMethodID (class_ref, "setLogLevel", "(I)V");

            // The int is passed unchanged as a JNI jint.
            JNIEnv.CallStaticVoidMethod  (class_ref, SetLogLevel_IHandler, new JValue (p0));
        }

        /// <summary>
        /// Cached field ID for the object field scanConfig. Its JNI type descriptor names the Java
        /// ScanConfig class in the SDK's Devices package.
        /// </summary>
        static IntPtr ScanConfig_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/field[@name='scanConfig']"
        [Register("scanConfig")]
        public static global::Alrinor.Disto.Devices.ScanConfig ScanConfig {
            get {
                if (ScanConfig_jfieldId == IntPtr.Zero)
                    ScanConfig_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "scanConfig", "Lch/alrinor/sdk/Devices/ScanConfig;");
                // Returns a new local reference to the Java object, or zero when the Java field is
                // null.
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ScanConfig_jfieldId);
                // GetObject takes ownership of the local reference and returns the managed wrapper
                // for it, or null for a zero handle.
                return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Devices.ScanConfig> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (ScanConfig_jfieldId == IntPtr.Zero)
                    ScanConfig_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "scanConfig", "Lch/alrinor/sdk/Devices/ScanConfig;");
                // A null value is written as a null Java reference. Otherwise the wrapper's Handle
                // is stored, so the Java field points at the same Java object and not at a copy.
                JNIEnv.SetStaticField (class_ref, ScanConfig_jfieldId, value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
            }
        }

        /// <summary>
        /// Cached method ID for setScanConfig, which takes four booleans, matching (ZZZZ)V.
        /// </summary>
        static IntPtr SetScanConfig_ZZZZHandler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='setScanConfig' and count(parameter)=4 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
        [Register ("setScanConfig", "(ZZZZ)V", "")]
        public static void SetScanConfig (bool scanDistoWifiDevices, bool scanDistoBleDevices, bool scanYetiDevices, bool scanDisto3DDDevices)
        {
            if (SetScanConfig_ZZZZHandler == IntPtr.Zero)
                SetScanConfig_ZZZZHandler = JNIEnv.GetStaticMethodID (class_ref, "setScanConfig", "(ZZZZ)V");

            // The JValues are passed in parameter order, wifi, BLE, Yeti, then 3D. Reordering them
            // would silently enable the wrong device kinds, because every parameter is a boolean.
            JNIEnv.CallStaticVoidMethod  (class_ref, SetScanConfig_ZZZZHandler, new JValue (scanDistoWifiDevices), new JValue (scanDistoBleDevices), new JValue (scanYetiDevices), new JValue (scanDisto3DDDevices));
        }

        /// <summary>
        /// Cached method ID for setLicenses. The Java signature takes a java.util.ArrayList, not a
        /// general List.
        /// </summary>
        static IntPtr SetLicenses_Ljava_util_ArrayList_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='setLicenses' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;java.lang.String&gt;']]"
        [Register ("setLicenses", "(Ljava/util/ArrayList;)V", "")]
        public static void SetLicenses (IList<string> p0)
        {
            if (SetLicenses_Ljava_util_ArrayList_Handler == IntPtr.Zero)
                SetLicenses_Ljava_util_ArrayList_Handler = JNIEnv.GetStaticMethodID (class_ref, "setLicenses", "(Ljava/util/ArrayList;)V");
            // Builds a Java list holding the managed strings and returns it as a local reference
            // owned by this method.
            IntPtr native_p0 = JavaList<string>.ToLocalJniHandle (p0);
            try {
                JNIEnv.CallStaticVoidMethod  (class_ref, SetLicenses_Ljava_util_ArrayList_Handler, new JValue (native_p0));
            } finally {
                // The local reference is deleted even when the Java call throws. Without this,
                // repeated calls could fill the JNI local reference table.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached method ID for isYetiName. This method and the other name checks below all follow
        /// one pattern: make a Java string, call a static boolean method, then free the string.
        /// </summary>
        static IntPtr IsYetiName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isYetiName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isYetiName", "(Ljava/lang/String;)Z", "")]
        public static bool IsYetiName (string p0)
        {
            if (IsYetiName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsYetiName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isYetiName", "(Ljava/lang/String;)Z");
            // Creates a Java string from the managed one as a local reference. It must be freed by
            // hand because this method may run on a thread that stays attached to the JVM for a
            // long time.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                // The boolean from Java is returned as is; the match rules live entirely in the
                // Java method.
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsYetiName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                // Frees the string reference after the return value has been read, including when
                // the Java call throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static IntPtr IsPL2DeviceName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isPL2DeviceName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isPL2DeviceName", "(Ljava/lang/String;)Z", "")]
        public static bool IsPL2DeviceName (string p0)
        {
            if (IsPL2DeviceName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsPL2DeviceName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isPL2DeviceName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsPL2DeviceName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static IntPtr IsPL3DeviceName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isPL3DeviceName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isPL3DeviceName", "(Ljava/lang/String;)Z", "")]
        public static bool IsPL3DeviceName (string p0)
        {
            if (IsPL3DeviceName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsPL3DeviceName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isPL3DeviceName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsPL3DeviceName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// The Java method name here really does end in "NameName", and the lookup string must keep
        /// that spelling to resolve.
        /// </summary>
        static IntPtr IsPL4DeviceNameName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isPL4DeviceNameName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isPL4DeviceNameName", "(Ljava/lang/String;)Z", "")]
        public static bool IsPL4DeviceNameName (string p0)
        {
            if (IsPL4DeviceNameName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsPL4DeviceNameName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isPL4DeviceNameName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsPL4DeviceNameName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static IntPtr IsPL5DeviceName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isPL5DeviceName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isPL5DeviceName", "(Ljava/lang/String;)Z", "")]
        public static bool IsPL5DeviceName (string p0)
        {
            if (IsPL5DeviceName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsPL5DeviceName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isPL5DeviceName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsPL5DeviceName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static IntPtr IsPL6DeviceName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isPL6DeviceName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isPL6DeviceName", "(Ljava/lang/String;)Z", "")]
        public static bool IsPL6DeviceName (string p0)
        {
            if (IsPL6DeviceName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsPL6DeviceName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isPL6DeviceName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsPL6DeviceName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached ID for isDisto3DName, which is looked up and called the same way as the other
        /// name checks.
        /// </summary>
        static IntPtr IsDisto3DName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isDisto3DName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isDisto3DName", "(Ljava/lang/String;)Z", "")]
        public static bool IsDisto3DName (string p0)
        {
            if (IsDisto3DName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsDisto3DName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isDisto3DName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsDisto3DName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static IntPtr IsDistoGenericName_Ljava_lang_String_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='isDistoGenericName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isDistoGenericName", "(Ljava/lang/String;)Z", "")]
        public static bool IsDistoGenericName (string p0)
        {
            if (IsDistoGenericName_Ljava_lang_String_Handler == IntPtr.Zero)
                IsDistoGenericName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "isDistoGenericName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, IsDistoGenericName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached ID for validDeviceName, a general name check that is separate from the
        /// model-specific ones above.
        /// </summary>
        static IntPtr ValidDeviceName_Ljava_lang_String_Handler;
        [Register ("validDeviceName", "(Ljava/lang/String;)Z", "")]
        public static bool ValidDeviceName (string p0)
        {
            if (ValidDeviceName_Ljava_lang_String_Handler == IntPtr.Zero)
                ValidDeviceName_Ljava_lang_String_Handler = JNIEnv.GetStaticMethodID (class_ref, "validDeviceName", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                return JNIEnv.CallStaticBooleanMethod  (class_ref, ValidDeviceName_Ljava_lang_String_Handler, new JValue (native_p0));
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached method ID for init. Its signature names the nested class with a '$', the JNI form
        /// for an inner Java class.
        /// </summary>
        static IntPtr Init_Landroid_content_Context_Lch_alrinor_sdk_AlrinorSdk_InitObject_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='ch.alrinor.sdk.AlrinorSdk.InitObject']]"
        [Register ("init", "(Landroid/content/Context;Lch/alrinor/sdk/AlrinorSdk$InitObject;)Z", "")]
        public static bool Init (global::Android.Content.Context p0, InitObject p1)
        {
            if (Init_Landroid_content_Context_Lch_alrinor_sdk_AlrinorSdk_InitObject_Handler == IntPtr.Zero)
                Init_Landroid_content_Context_Lch_alrinor_sdk_AlrinorSdk_InitObject_Handler = JNIEnv.GetStaticMethodID (class_ref, "init", "(Landroid/content/Context;Lch/alrinor/sdk/AlrinorSdk$InitObject;)Z");
            // Both arguments are passed as their Java handles, wrapped in JValues. The Java
            // method's boolean result is returned unchanged; the SDK's isInit field can be read
            // separately through IsInit.
            return JNIEnv.CallStaticBooleanMethod  (class_ref, Init_Landroid_content_Context_Lch_alrinor_sdk_AlrinorSdk_InitObject_Handler, new JValue (p0), new JValue (p1));
        }

        /// <summary>
        /// Cached method ID for reset, which takes no arguments and returns void.
        /// </summary>
        static IntPtr Reset_Handler;
        // Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk']/class[@name='AlrinorSdk']/method[@name='reset' and count(parameter)=0]"
        [Register ("reset", "()V", "")]
        public static void Reset ()
        {
            if (Reset_Handler == IntPtr.Zero)
                Reset_Handler = JNIEnv.GetStaticMethodID (class_ref, "reset", "()V");

            // Calls the Java reset method with no arguments. Any state it clears is Java-side and
            // is read again through the properties above.
            JNIEnv.CallStaticVoidMethod  (class_ref, Reset_Handler);
        }

        /// <summary>
        /// Binds the Java nested class AlrinorSdk$InitObject. As with the outer class, no Java
        /// wrapper is generated for it.
        /// </summary>
        [global::Android.Runtime.Register("ch/alrinor/sdk/AlrinorSdk$InitObject", DoNotGenerateAcw = true)]
        public class InitObject : global::Java.Lang.Object
        {
            /// <summary>
            /// This nested class has its own peer-member table, keyed by the '$' JNI name, so its
            /// class_ref is a separate Java class from the outer one.
            /// </summary>
            internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/AlrinorSdk$InitObject", typeof (InitObject));

            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Runtime constructor used when Java hands back an existing InitObject that needs a
            /// managed wrapper.
            /// </summary>
            protected InitObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Public constructor that creates a new Java InitObject from one string argument,
            /// signature (Ljava/lang/String;)V.
            /// </summary>
            [Register (".ctor", "(Ljava/lang/String;)V", "")]
            public InitObject (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // If a Java handle is already set, for example when the runtime builds this object
                // around an existing Java instance, no second Java object is created.
                if (Handle != IntPtr.Zero)
                    return;

                // The string's local reference must stay alive across both creation steps below,
                // so it is freed only in the finally block.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    // StartCreateInstance allocates the Java object for GetType(). SetHandle takes
                    // over its local reference, so Handle is set before the constructor runs.
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
                    // Runs the Java constructor on the object that was just allocated. It must use
                    // the same signature and argument as the start step.
                    JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_p0));
                } finally {
                    // Frees the temporary Java string. The Java object itself stays alive through
                    // the handle held by this wrapper.
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

    }
}
