/*
 * Declares the callback signature for reporting an export error message.
 */
namespace Ixrerio.Busi.ThirdParty
{
    public delegate void ExportErrorMessageEventHandler(string message);
}
