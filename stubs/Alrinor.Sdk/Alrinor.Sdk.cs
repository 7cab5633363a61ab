// A plain stand-in of the Disto laser meter SDK's Java side (ch.alrinor.sdk, which 251_Alrinor binds) for running the
// app's own code under Mono: the objects its binding's statics answer, played through the JNI stand-in
// (Java.Interop.JavaStandIns) once JavaSide.Load has run. Its device manager finds no device (there is no Bluetooth
// here): it keeps the listeners and the receivers' context it is given and calls none; the scan settings keep their values.
using System;
using Alrinor.Disto.Listeners;
using Android.Content;
using Android.Runtime;

namespace Alrinor.Sdk
{
    public static class JavaSide
    {
        /// <summary>Plays the SDK's Java side: DeviceManager.getInstance and AlrinorSdk.scanConfig answer its objects.</summary>
        public static void Load()
        {
            Java.Interop.JavaStandIns.Add("getInstance.(Landroid/content/Context;)Lch/alrinor/sdk/Devices/DeviceManager;", new DeviceManager());
            Java.Interop.JavaStandIns.Add("scanConfig.Lch/alrinor/sdk/Devices/ScanConfig;", new ScanConfig());
        }
    }

    class DeviceManager : Alrinor.Disto.Devices.DeviceManager
    {
        IErrorListener errorListener;
        IFoundAvailableDeviceListener foundListener;
        Context receiversContext;

        public DeviceManager() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
        public override void SetErrorListener(IErrorListener p0) => errorListener = p0;
        public override void SetFoundAvailableDeviceListener(IFoundAvailableDeviceListener p0) => foundListener = p0;
        public override void RegisterReceivers(Context p0) => receiversContext = p0;
        public override void UnregisterReceivers() => receiversContext = null;
    }

    class ScanConfig : Alrinor.Disto.Devices.ScanConfig
    {
        public ScanConfig() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
        public override bool IsBleAdapterOn { get; set; }
        public override bool IsWifiAdapterOn { get; set; }
    }
}
