// A plain stand-in of the Android API (Mono.Android's Android.Bluetooth namespace) for running the app's own code under
// Mono. There is no Bluetooth here: no device object is ever handed out.
using System;
using Android.Runtime;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
    }

    [Register("android/bluetooth/BluetoothDevice", DoNotGenerateAcw = true)]
    public sealed class BluetoothDevice : Java.Lang.Object
    {
        BluetoothDevice(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Name => null;
        public string Address => null;
    }

    [Register("android/bluetooth/BluetoothGatt", DoNotGenerateAcw = true)]
    public sealed class BluetoothGatt : Java.Lang.Object
    {
        BluetoothGatt(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
