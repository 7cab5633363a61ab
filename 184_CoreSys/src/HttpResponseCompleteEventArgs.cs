/*
 * Handler signature raised with the arguments of a completed HTTP response.
 */
namespace Core.Sys
{
    public delegate void HttpResponseCompleteEventHandler(HttpResponseCompleteEventArgs e);
}
