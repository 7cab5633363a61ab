namespace Ixrerio.MP.Global.SingleSignOn
{
    using System.IO;

    using CefSharp;

    using Core.Data;

    /// <summary>
    /// Sets up chromium embedded framework.
    /// </summary>
    public class CefUtils
    {
        public static void InitChromiumWebBrowser()
        {
            // Cef can be initialized only once per process, so later calls do nothing.
            if (!Cef.IsInitialized)
            {
                // Shutdown is left to an explicit ShutdownChromiumWebBrowser call, not done
                // automatically on exit.
                CefSharpSettings.ShutdownOnExit = false;
                var settings = new CefSettings()
                {
                    LogSeverity = LogSeverity.Disable,
                    CachePath = Path.Combine(Paths.SystemTempPath, "CefSharp"),
                };

                // Adding the following custom scheme allows us to redirect browser navigation
                // for a SingleSignOn authentication
                settings.RegisterScheme(new CefCustomScheme
                {
                    SchemeHandlerFactory = new SSOCustomSchemeHandlerFactory(),
                    SchemeName = "x1+desktop"
                });

                settings.CefCommandLineArgs.Add("--disable-gpu-shader-disk-cache", "1");
                // The scheme and command-line settings must be added before Initialize, because
                // they cannot be changed afterward.
                Cef.Initialize(settings);

                Cef.EnableHighDPISupport();
            }
        }
        public static void ShutdownChromiumWebBrowser()
        {
            try
            {
                // Failures during shutdown are ignored so that application exit is not blocked.
                Cef.Shutdown();
            }
            catch
            {
                // Doesn't matter if an exception is thrown here
            }
        }
    }
}
