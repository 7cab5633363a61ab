/*
 * Declares the public delegate for handlers that take a sender and CanAcceptEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
    public delegate void CanAcceptEventHandler(object sender, CanAcceptEventArgs e);
}
