// A plain stand-in of the Flurry analytics binding (Flurry.Analytics) for running the app's own code under Mono:
// nothing is sent anywhere; events are dropped.
using System.Collections.Generic;
using Android.Content;

namespace Flurry.Analytics
{
    public static class FlurryAgent
    {
        public static void Init(Context context, string apiKey) { }
        public static void SetVersionName(string versionName) { }
        public static void LogEvent(string eventId) { }
        public static void LogEvent(string eventId, bool timed) { }
        public static void LogEvent(string eventId, IDictionary<string, string> parameters) { }
        public static void LogEvent(string eventId, IDictionary<string, string> parameters, bool timed) { }
        public static void EndTimedEvent(string eventId) { }
        public static void EndTimedEvent(string eventId, IDictionary<string, string> parameters) { }
        public static void SetUserId(string userId) { }
    }
}
