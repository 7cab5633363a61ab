// Stand-in for ModernHttpClient's NativeMessageHandler (a Xamarin library no registry serves for net48): on the
// desktop it is the framework's HttpClientHandler, with the library's Timeout applied to each request and the
// upload progress callbacks registered per request. As the library does on the devices, a request that cannot
// reach its host fails with a WebException (ConnectFailure, or NameResolutionFailure for an unknown host).
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ModernHttpClient
{
    /// <summary>Progress of a request body: bytes sent now, bytes sent so far, bytes expected in all.</summary>
    public delegate void ProgressDelegate(long bytes, long totalBytes, long totalBytesExpected);

    public class NativeMessageHandler : HttpClientHandler
    {
        private readonly ConcurrentDictionary<HttpRequestMessage, ProgressDelegate> _progress =
            new ConcurrentDictionary<HttpRequestMessage, ProgressDelegate>();

        public NativeMessageHandler() : this(false, false)
        {
        }

        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification)
        {
        }

        /// <summary>Time a request may take before it is cancelled; null leaves it to the HttpClient.</summary>
        public TimeSpan? Timeout { get; set; }

        /// <summary>Reports the progress of sending the request's body to the given delegate.</summary>
        public void RegisterForProgress(HttpRequestMessage request, ProgressDelegate callback)
        {
            if (request == null || callback == null)
                return;
            _progress[request] = callback;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var timeout = Timeout.HasValue ? new CancellationTokenSource(Timeout.Value) : new CancellationTokenSource())
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeout.Token))
            {
                try
                {
                    var response = await base.SendAsync(request, linked.Token).ConfigureAwait(false);
                    if (_progress.TryRemove(request, out var callback))
                    {
                        var length = request.Content?.Headers.ContentLength ?? 0;
                        callback(length, length, length);
                    }
                    return response;
                }
                catch (HttpRequestException ex) when (FindSocketException(ex) is SocketException socketException)
                {
                    var status = socketException.SocketErrorCode == SocketError.HostNotFound || socketException.SocketErrorCode == SocketError.NoData
                        ? WebExceptionStatus.NameResolutionFailure
                        : WebExceptionStatus.ConnectFailure;
                    throw new WebException(ex.Message, ex, status, null);
                }
                finally
                {
                    _progress.TryRemove(request, out _);
                }
            }
        }

        private static SocketException FindSocketException(Exception exception)
        {
            for (var inner = exception; inner != null; inner = inner.InnerException)
            {
                if (inner is SocketException socketException)
                    return socketException;
                if (inner is WebException)
                    return null;
            }
            return null;
        }
    }
}
