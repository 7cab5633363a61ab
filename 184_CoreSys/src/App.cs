/*
 * Starts files through the shell and ends processes by name. The LaunchAppForFile overloads all
 * lead into the four-argument form. That form picks a shell verb, starts the process, and turns
 * any exception into a false result with its message in reason. KillProcess kills each matching
 * process on its own.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Core.Sys
{
    public class App
    {       
        /// <summary>
        /// Open a file with its assigned application
        /// </summary>
        public static bool LaunchAppForFile(string filename, out string reason)
        {
            return LaunchAppForFile(filename, "open", out reason);
        }


        public static bool LaunchAppForFile(string filename, string verb, out string reason)
        {
            return LaunchAppForFile(filename, verb, string.Empty, out reason);
        }

        public static bool LaunchAppForFile(string filename, string verb, string alternateVerb, out string reason)
        {
            // Cleared first so that a true result always comes with an empty reason.
            reason = "";
            try
            {
                var startInfo = new ProcessStartInfo(filename);

                // Verbs lists the verbs registered for the file, and the match ignores case.
                // Example: if verb "edit" is not registered but alternateVerb "open" is, then
                // "open" is used. If neither is listed, verb is set anyway and Process.Start
                // receives it as given.
                if (!string.IsNullOrEmpty(verb) && startInfo.Verbs.Any(s => string.Compare(s, verb, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    startInfo.Verb = verb;
                }
                else if (!string.IsNullOrEmpty(alternateVerb) && startInfo.Verbs.Any(s => string.Compare(s, alternateVerb, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    startInfo.Verb = alternateVerb;
                }
                else
                {
                    startInfo.Verb = verb;
                }

                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends every running process of that name (written from CustomUI's installer, which closes DatabaseMaintenance
        /// and the data migration tool); one that has already exited is passed over.
        /// </summary>
        public static void KillProcess(string processName)
        {
            foreach (var process in Process.GetProcessesByName(processName))
            {
                try
                {
                    // A process that has already exited throws InvalidOperationException, which is
                    // ignored here. Any other exception leaves the loop, after finally has
                    // disposed this process.
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                }
                finally
                {
                    process.Dispose();
                }
            }
        }
    }
}
