using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Checks things during startup
    /// </summary>
    public class Startup
    {
        #region methods
        /// <summary>
        /// Checks run in order: the .NET 3.5 library must be present, then the temp folder must
        /// exist, then the year must be in range. The first failure sets msg and stops the checks.
        /// </summary>
        public static bool CanRun(out string msg)
        {
            msg = "";

            if (!RequireDotNet3Dot5(ref msg))
            {
                return false;
            }

            string tempPath = Paths.SystemTempPath;
            if (!Directory.Exists(tempPath))
            {
                msg = RS.RUN_APP_TEMP_PATH;
                return false;
            }

            // Years after 2037 are rejected, which keeps dates inside the 32-bit Unix time range
            // ending in early 2038.
            if (DateTime.Now.Year > 2037)
            {
                msg = RS.RUN_APP_DATE_BOUNDS;
                return false;
            }

            return true;
        }

        static bool RequireDotNet3Dot5(ref string msg)
        {
            try
            {
                LoadDotNet3Dot5Assembly();
            }
            catch
            {
                msg = RS.DOT_NET_3_5_REQUIRED;
                return false;
            }

            return true;
        }

        // Doing this in a separate method makes sure errors are caught rather than the .NET 3.5 dependency
        // assemblies are loaded during the JIT of the method, which may not throw an exception but rather
        // crash the process outright.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadDotNet3Dot5Assembly()
        {
            // loading HashSet<int> here causes a dependency on the System.Core assembly
            var set = new HashSet<int>();
            // Using the set makes sure the type is actually loaded and touched.
            set.Add(1);
        }
        #endregion
    }
}
