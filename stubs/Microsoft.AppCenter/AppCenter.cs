// A plain stand-in of Visual Studio App Center's SDK (Microsoft.AppCenter, .Analytics, .Crashes) for running the app's own
// code under Mono: Start records the services named and nothing is sent anywhere; events and errors are dropped.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }
        public static void Start(string appSecret, params Type[] services) => Configured = true;
        public static void Configure(string appSecret) => Configured = true;
        public static LogLevel LogLevel { get; set; }
    }

    public enum LogLevel { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7, None = 99 }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params object[] attachments) { }
    }
}
