/*
 * Disto device state: flags for connection, availability, bluetooth and permissions; the connected
 * device and the one trying to connect; and all available devices. StartScanning takes no
 * arguments, and GetNextRequiredPermission returns a single string.
 */
using System.Collections.Generic;
using Alrinor.Disto.Devices;

namespace EldeRex.Sketch.DistoUtils
{
    public interface IDistoManager
    {
        bool IsConnectedToDevice { get; }
        bool IsAvailable { get; }
        bool IsBluetoothAvailable { get; }
        bool HasRequiredPermissions { get; }
        Device ConnectedDevice { get; }
        Device DeviceTryingToConnect { get; }
        IEnumerable<Device> AvailableDevices { get; }
        void StartScanning();
        string GetNextRequiredPermission();
    }
}
