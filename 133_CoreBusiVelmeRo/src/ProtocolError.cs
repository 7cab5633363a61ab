// Written from its caller (UploadProtocol): the server's error codes for a line item that a sent estimate could not be
// matched with (no price-list reference) or that needs an update; both are notifications, not send failures. The
// tree gives no numbers: 17 and 18 are the two codes below 100 that have no message in Config's table (44200 + code),
// as a notification is not shown as an error.
namespace Core.Busi.VelmeRo
{
    internal static class ProtocolError
    {
        internal const int LineItemNoProRef = 17;
        internal const int LineItemNeedsUpdate = 18;
    }
}
