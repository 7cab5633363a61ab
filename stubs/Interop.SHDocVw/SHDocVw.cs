// Stand-in for the Internet Explorer object library, for Core.UI (109)'s WebBrowser.ShowWebBrowser: there is
// no Internet Explorer here, so Navigate2 hands the address to the system's browser (xdg-open, or the
// shell's own opener on Windows); the window settings are kept only.
using System.Diagnostics;

namespace SHDocVw
{
    /// <summary>A browser window.</summary>
    public interface IWebBrowser2
    {
        bool MenuBar { get; set; }
        int ToolBar { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        bool Visible { get; set; }
        void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
    }

    /// <summary>A browser window that opens addresses in the system's browser.</summary>
    public class InternetExplorerClass : IWebBrowser2
    {
        public bool MenuBar { get; set; }
        public int ToolBar { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }

        public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            var url = URL as string;
            if (string.IsNullOrEmpty(url)) return;
            var unix = System.Environment.OSVersion.Platform == System.PlatformID.Unix;
            Process.Start(unix ? new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false } : new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
