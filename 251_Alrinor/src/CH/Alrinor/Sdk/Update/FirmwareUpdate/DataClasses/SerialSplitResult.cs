/*
 * Wraps a Java object that holds three integer values so .NET code can read and write them through
 * JNI. Each property goes straight to a field on the Java side, and nothing is stored in managed
 * memory. All members share one static peer-members table bound to the Java class. The public
 * constructor creates the Java instance, and the protected one wraps an instance that already
 * exists.
 */
using System;
using Android.Runtime;

namespace CH.Alrinor.Sdk.Update.FirmwareUpdate.DataClasses {
    [global::Android.Runtime.RegisterAttribute ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/SerialSplitResult", DoNotGenerateAcw=true)]
    public class SerialSplitResult : global::Java.Lang.Object {

        [global::Android.Runtime.RegisterAttribute ("splitDate")]
        public int SplitDate {
            // The key is the Java field name plus the JNI type code "I" for int. A mismatch with
            // the Java field fails at runtime, not at compile time.
            get { return _members.InstanceFields.GetInt32Value ("splitDate.I", this); }
            set { _members.InstanceFields.SetValue ("splitDate.I", this, value); }
        }

        [global::Android.Runtime.RegisterAttribute ("splitNumber")]
        public int SplitNumber {
            get { return _members.InstanceFields.GetInt32Value ("splitNumber.I", this); }
            set { _members.InstanceFields.SetValue ("splitNumber.I", this, value); }
        }

        [global::Android.Runtime.RegisterAttribute ("splitType")]
        public int SplitType {
            get { return _members.InstanceFields.GetInt32Value ("splitType.I", this); }
            set { _members.InstanceFields.SetValue ("splitType.I", this, value); }
        }

        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// This resolves to the same Java class handle that class_ref returns.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The transfer value decides whether this wrapper takes ownership of the given JNI
        /// reference.
        /// </summary>
        protected SerialSplitResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// This string must name the same Java class as the Register attribute, because every
        /// field, method and handle lookup here resolves through it.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/update/FirmwareUpdate/DataClasses/SerialSplitResult", typeof (SerialSplitResult));

        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe SerialSplitResult ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The handle is already set when the Java object created this wrapper, so creating a
            // second Java object is skipped.
            if (Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // This must run between the start and finish calls, so the new local reference is
            // owned by this wrapper before construction completes.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

    }
}
