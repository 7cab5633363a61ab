/*
 * Drives an embedded Chromium browser as the OIDC client's browser. InvokeAsync navigates to the
 * start URL and then waits on a semaphore until one of three things resolves it: a response at the
 * end URL, a browser error from the request handler installed by the constructor, or a call to
 * Close. Whichever comes first fills the shared BrowserResult and releases the semaphore. A static
 * field keeps the latest call's semaphore so that a new call releases any earlier call still
 * waiting.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using System;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using CefSharp;
    using CefSharp.Wpf;
    using Core.Data;
    using Core.Sys.NoRes;
    using IdentityModel.OidcClient;
    using IdentityModel.OidcClient.Browser;

    public class SSOBrowser : IdentityModel.OidcClient.Browser.IBrowser
    {
        /// <summary>
        /// Null if the browser's handler has been replaced by something other than an
        /// SSORequestHandler; the constructor installs one.
        /// </summary>
        private SSORequestHandler RequestHandler => _webBrowser.RequestHandler as SSORequestHandler;

        private readonly ChromiumWebBrowser _webBrowser;

        private event Action Closed;

        private static System.Threading.SemaphoreSlim _signal;

        public SSOBrowser([NotNull] ChromiumWebBrowser browser)
        {
            _webBrowser = browser;
            if (browser == null)
            {
                throw new ArgumentException($"{nameof(browser)} cannot be null");
            }

            _webBrowser.RequestHandler = new SSORequestHandler();
        }

        public void Close()
        { 
            Closed?.Invoke();
        }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            var result = new BrowserResult
            {
                ResultType = BrowserResultType.UserCancel,
            };

            // Releases the previous call's semaphore, so an earlier InvokeAsync still waiting
            // returns with the result it holds so far, which is UserCancel unless an event changed
            // it.
            ReleaseSignal(ref _signal);
            var waitSignal = new System.Threading.SemaphoreSlim(0, 1);
            // All three handlers below share this captured local, so the first one to release it
            // sets it to null and later releases in this call do nothing.
            var signal = waitSignal;
            _signal = waitSignal;

            // Set the flow for handling a Close event - Resolve the signal with default values.
            Closed += () =>
            {
                result.ResultType = BrowserResultType.UserCancel;
                result.Error = "";

                ReleaseSignal(ref signal);
            };

            // Set a flow for handling an error - This is a browser error so we should Release the signal.
            RequestHandler.HadBrowserError += (type, error) =>
            {
                result.ResultType = type;
                result.Error = error;

                ReleaseSignal(ref signal);
            };

            RequestHandler.BeforeProcessingResponse += (url, data, headers) =>
            {
                //We got a response
                if (string.IsNullOrEmpty(options.EndUrl))
                {
                    // Without an end URL, the first response of any kind ends the wait and leaves
                    // the result at UserCancel.
                    ReleaseSignal(ref signal);
                    return;
                }

                // Only responses whose URL begins with EndUrl complete the flow; the other pages
                // loaded along the way are ignored.
                if (url.StartsWith(options.EndUrl))
                {
                    // Only the first post data element is read, and with no post data the FormPost
                    // body decodes as an empty string.
                    byte[] postBytes = data == null || data.Elements.Count == 0 ? null : data.Elements[0].Bytes;
                    result.ResultType = BrowserResultType.Success;
                    if (options.ResponseMode == OidcClientOptions.AuthorizeResponseMode.FormPost)
                    {
                        result.Response = Encoding.UTF8.GetString(postBytes ?? new byte[0]);
                    }
                    else
                    {
                        result.Response = url;
                    }

                    ReleaseSignal(ref signal);
                }
            };
            await Navigate(options.StartUrl);

            // Waits for the ReleaseSignal() function to be called.
            await waitSignal.WaitAsync();
            return result;
        }

        private static void ReleaseSignal(ref System.Threading.SemaphoreSlim semaphore)
        {
            // Wait(0) returns false only when the count is zero, meaning nobody has released it
            // yet. The semaphore is then released once and the caller's variable is cleared, so
            // repeated calls do nothing.
            if (semaphore != null && !semaphore.Wait(0))
            {
                semaphore.Release();
                semaphore = null;
            }
        }

        public async Task Navigate(string address)
        {
            // Load runs on the WPF UI thread, and awaiting the dispatcher operation returns once
            // it has run. Load exceptions are logged and never reach the caller.
            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    _webBrowser.WebBrowser.Load(address);
                }
                catch (Exception e)
                {
                    Log.LogException(e);
                }
            }));
        }
    }
}
