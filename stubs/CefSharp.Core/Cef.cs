// Stand-in for CefSharp.Core: Cef's start-up, shut-down and settings. There is no Chromium here; Initialize only
// records the settings and marks Cef started, Shutdown marks it stopped.
using System.Collections.Generic;

namespace CefSharp
{
    public class CefSettings
    {
        private readonly List<CefCustomScheme> _schemes = new List<CefCustomScheme>();

        public LogSeverity LogSeverity { get; set; }
        public string CachePath { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
        public IEnumerable<CefCustomScheme> CefCustomSchemes { get { return _schemes; } }

        public void RegisterScheme(CefCustomScheme scheme)
        {
            _schemes.Add(scheme);
        }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            IsInitialized = true;
            return true;
        }

        public static void EnableHighDPISupport()
        {
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }
}
