using System;
using System.Windows;
using System.Windows.Navigation;

namespace IdentityModel.WPF.View
{
    public partial class LogoutView
    {
        private readonly Uri _callbackUri;

        public LogoutView()
        {
            InitializeComponent();
        }

        public LogoutView(Uri startUri, Uri callbackUri) : this()
        {
            if (startUri == null) throw new ArgumentNullException("startUri");
            _callbackUri = callbackUri;
            webView.Navigate(startUri);
        }

        private void webView_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Any address starting with the post-logout redirect URI counts as finished sign-out;
            // with no redirect URI the window stays open until the user closes it.
            if (_callbackUri != null && e.Uri.AbsoluteUri.StartsWith(_callbackUri.AbsoluteUri))
            {
                // Stops the redirect from loading and closes with a true result so the caller sees
                // completion.
                e.Cancel = true;
                DialogResult = true;
                Close();
            }
        }
    }
}
