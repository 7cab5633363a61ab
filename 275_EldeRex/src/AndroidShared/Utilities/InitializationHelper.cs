using Shared.Data;
using EldeRex.AndroidShared.Services;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Helper utility class that can be used to help manage information related to the 
    /// application initialization service.
    /// </summary>
    public static class InitializationHelper
    {
        public static bool AreStaticsReady()
        {
            // Ready only when the state exists and initialization is not running.
            return GlobalXm8StateWrapper.Xm8State != null && !InitializationService.Running;
        }


        public static bool ShouldStartInitialization()
        {
            // Start only when there is no state and nothing is running, which keeps a second run
            // from starting.
            return GlobalXm8StateWrapper.Xm8State == null && !InitializationService.Running;
        }
    }
}
