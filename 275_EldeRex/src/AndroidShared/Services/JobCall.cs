/*
 * Holds a job id constant, zero for the initialization service, and a finished callback type that
 * receives a Bundle.
 */
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.OS;

namespace EldeRex.AndroidShared.Services
{
    public static class JobId
    {
        public const int InitializationServiceId = 0;
    }

    public delegate void NotifyServiceFinishedDelegate(Bundle data);
}
