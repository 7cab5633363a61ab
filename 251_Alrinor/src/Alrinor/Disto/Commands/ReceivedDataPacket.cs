/*
 * Wraps the Java class ch/alrinor/sdk/commands/ReceivedDataPacket, the base of
 * ReceivedBleDataPacket and the type held in ReceivedData.DataPacket. DataId and Response read and
 * write Java string fields directly. Image and ModelName call Java getters that managed subclasses
 * can override through the same handler and n_ callback pattern as the BLE subclass.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto.Commands
{
	/// <summary>
	/// Not sealed: ReceivedBleDataPacket derives from it and replaces its JNI member table with its
	/// own.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/commands/ReceivedDataPacket", DoNotGenerateAcw=true)]
	public class ReceivedDataPacket : global::Java.Lang.Object
	{
		/// <summary>
		/// DataId reads and writes the Java field dataId directly. The getter copies the string and
		/// frees its reference. The setter makes a Java string, stores it, then frees the local
		/// reference in finally even if the store fails.
		/// </summary>
		[global::Android.Runtime.Register ("dataId")]
		public string DataId {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("dataId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("dataId.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A field-backed string; the subclass's short Response property reads a different Java
		/// member.
		/// </summary>
		[global::Android.Runtime.Register ("response")]
		public string Response {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("response.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("response.Ljava/lang/String;", this, new JniObjectReference (native_value));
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

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/commands/ReceivedDataPacket", typeof (ReceivedDataPacket));

		/// <summary>
		/// Protected wrapping constructor, called by the runtime and by ReceivedBleDataPacket's own
		/// wrapping constructor.
		/// </summary>
		protected ReceivedDataPacket (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ReceivedDataPacket () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a Java object is already bound; otherwise this.GetType()
			// lets a managed subclass create an object of its own Java class.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_getImage;
#pragma warning disable 0169
		static Delegate GetGetImageHandler ()
		{
			if (cb_getImage == null)
				cb_getImage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImage);
			return cb_getImage;
		}

		/// <summary>
		/// Unlike the string callbacks, the managed Image is handed back by ToLocalJniHandle, which
		/// returns a new local reference to its existing Java object, with null staying null.
		/// </summary>
		static IntPtr n_GetImage (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Image);
		}
#pragma warning restore 0169

		public virtual unsafe global::Alrinor.Disto.Commands.Image Image {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedDataPacket']/method[@name='getImage' and count(parameter)=0]"
			[Register ("getImage", "()Lch/alrinor/sdk/commands/Image;", "GetGetImageHandler")]
			get {
				// GetObject wraps the returned Image reference and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.Image> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getImage.()Lch/alrinor/sdk/commands/Image;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getModelName;
#pragma warning disable 0169
		static Delegate GetGetModelNameHandler ()
		{
			if (cb_getModelName == null)
				cb_getModelName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetModelName);
			return cb_getModelName;
		}

		static IntPtr n_GetModelName (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Alrinor.Disto.Commands.ReceivedDataPacket> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ModelName);
		}
#pragma warning restore 0169

		public virtual unsafe string ModelName {
			// Metadata.xml XPath method reference: path="/api/package[@name='ch.alrinor.sdk.commands']/class[@name='ReceivedDataPacket']/method[@name='getModelName' and count(parameter)=0]"
			[Register ("getModelName", "()Ljava/lang/String;", "GetGetModelNameHandler")]
			get {
				// Calls getModelName() on the Java object; ReceivedBleDataPacket inherits this
				// getter unchanged.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getModelName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
#pragma warning restore 1591
