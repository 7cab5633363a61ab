// Stand-in for CefSharp.Wpf's ChromiumWebBrowser: a plain WPF control that keeps the address it is asked to load
// (there is no Chromium here, so nothing is shown and no request handler is called).
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser
    {
        public IRequestHandler RequestHandler { get; set; }

        public string Address { get; private set; }

        /// <summary>The control as CefSharp's browser interface.</summary>
        public IWebBrowser WebBrowser { get { return this; } }

        public void Load(string url)
        {
            Address = url;
        }
    }
}
