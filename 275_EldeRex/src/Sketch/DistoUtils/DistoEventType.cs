/*
 * Eight Disto event kinds covering connection, disconnection, device list changes and
 * measurements.
 */
namespace EldeRex.Sketch.DistoUtils
{
    public enum DistoEventType
    {
        Connected,
        ConnectionRequest,
        DeviceListChanged,
        Disconnected,
        DisconnectionRequest,
        DistoMeasurement,
        UnableToConnect,
        TryingToConnect
    }
}
