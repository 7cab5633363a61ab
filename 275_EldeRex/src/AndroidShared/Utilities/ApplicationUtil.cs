using System;

using Core.Data;

using Jalterel.Core.Project;
using ApplicationEnvironmentEnum = Core.Data.ApplicationEnvironmentEnum;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// A collection of utility functions for configuring the Mobile application.
    /// </summary>
    class ApplicationUtil
    {
        /// <summary>
        /// Configure the current application environment depending on the region & server URL.
        /// </summary>
        /// <param name="url">Address of the region to set an application environment for.</param>
        public static void SetApplicationEnvironment(string url)
        {
            // The checks are substring tests in this order, so a URL containing both "beta" and
            // "test" selects Beta. Any URL with neither selects Release.
            if (url.Contains("beta"))
            {
                ApplicationEnvironment.OverrideApplicationEnvironment(ApplicationEnvironmentEnum.Beta);
            }
            else if (url.Contains("test"))
            {
                ApplicationEnvironment.OverrideApplicationEnvironment(ApplicationEnvironmentEnum.Test);
            }
            else
            {
                ApplicationEnvironment.OverrideApplicationEnvironment(ApplicationEnvironmentEnum.Prod);
            }
        }
    }
}
