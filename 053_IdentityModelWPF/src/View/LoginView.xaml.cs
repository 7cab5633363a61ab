using System;
using System.Linq;
using mshtml;
using IdentityModel.Client;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace IdentityModel.WPF.View
{
    public partial class LoginView
    {
        private readonly Uri _callbackUri;
        public AuthorizeResponse AuthorizeResponse { get; set; }

        public LoginView()
        {
            InitializeComponent();
        }

        public LoginView(Uri startUri, Uri callbackUri)
            : this()
        {
            if (startUri == null) throw new ArgumentNullException("startUri");
            if (callbackUri == null) throw new ArgumentNullException("callbackUri");
            _callbackUri = callbackUri;
            webView.Navigate(startUri);
        }

        private void webView_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            var url = e.Uri.ToString();

            // Prefix match, so the callback URI with any query or fragment after it is caught.
            if (url.StartsWith(_callbackUri.AbsoluteUri))
            {
                // A fragment or query means the response came in the URL itself, which
                // AuthorizeResponse parses directly.
                if (e.Uri.AbsoluteUri.Contains("#") || !string.IsNullOrEmpty(e.Uri.Query))
                {
                    AuthorizeResponse = new AuthorizeResponse(e.Uri.AbsoluteUri);
                }
                else
                {
                    // With no fragment or query, the response is read from the INPUT fields of the page
                    // being left and rebuilt as a query string, e.g. ?code=x&state=y.
                    var inputElements = ((IHTMLDocument3)((WebBrowser)sender).Document).getElementsByTagName("INPUT").OfType<IHTMLElement>();

                    var responseString = "?";
                    foreach (var inputElement in inputElements)
                    {
                        responseString += inputElement.getAttribute("name") + "=" + inputElement.getAttribute("value") + "&";
                    }
                    // Drops the trailing separator; with no inputs the string is just "?".
                    responseString = responseString.TrimEnd('&');

                    AuthorizeResponse = new AuthorizeResponse(responseString);
                }

                // Cancels navigation so the callback address is never loaded, then closes with
                // success.
                e.Cancel = true;
                DialogResult = true;
                Close();
            }
        }
    }
}
