/*
 * Callback that receives the arguments describing a communication error.
 */
namespace Ixrerio.Busi.Search.SearchCore
{
    public delegate void CommunicationErrorHandler(CommunicationErrorEventArgs args);
}
