/*
 * Declares the callback signature for reporting a plain export message.
 */
namespace Ixrerio.Busi.ThirdParty
{
    public delegate void ExportMessageEventHandler(string message);
}
