using System;
using Android.Runtime;
using Java.Interop;

namespace CH.Alrinor.Sdk.Connection.Ble
{
	/// <summary>
	/// Binds the SDK's ch/alrinor/sdk/connection/ble/BleCharacteristic, the items of Device.AllCharacteristics;
	/// the tree's binding lacked it. No member of it is called.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/connection/ble/BleCharacteristic", DoNotGenerateAcw=true)]
	public class BleCharacteristic : global::Java.Lang.Object
	{
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/connection/ble/BleCharacteristic", typeof (BleCharacteristic));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected BleCharacteristic (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
