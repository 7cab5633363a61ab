/*
 * Applies queued patch folders named "SmallUpdate.N" from a launch directory, stopping helper
 * processes first and restarting them afterwards. Main reads /path and /silent, then sends /kill
 * to the timer and XCDownloadApplet executables and waits for x.exe processes to exit.
 * DoSmallUpdates then sorts the folders by numeric id and runs msiexec on the .msp files of the
 * highest id only. Every folder's id is recorded in SmallUpdate.dat and the folder is deleted. If
 * msiexec reports that it started a reboot, helpers are registered under the current user's
 * RunOnce key instead of being started. All steps add messages to one shared list, which Log
 * appends to SmallUpdate.log at the end, and every step depends on _launchDir being set first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

namespace Core.App.SmallUpdate
{
    static class Program
    {
        /// <summary>
        /// This is the folder scanned for SmallUpdate.* subfolders and the one that holds
        /// SmallUpdate.prm, .dat and .log. It is also the working directory for each helper
        /// executable started. It comes from /path, or else from the executable's folder.
        /// </summary>
        private static DirectoryInfo _launchDir;
        /// <summary>
        /// Set by /silent on the command line. It adds " /silent" to the timer kill command and to
        /// the x.exe relaunch, but not to the XCDownloadApplet commands.
        /// </summary>
        private static bool _silent;

        // Cached MSP Options
        private static String _mspOptions;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Declared outside the try so the finally block can pass it on even after an
            // exception. In that case it stays false and x.exe is started directly.
            bool rebootInitiated = false;

            // Every step appends to this single list. It is only written to disk by Log in the
            // finally block.
            List<string> logLines = new List<string>();
            try
            {
                // Initialize directories
                if (!InitializeDirectories(logLines))
                {
                    // The finally block still runs, so the log is written and an x.exe relaunch is
                    // still attempted.
                    Environment.ExitCode = -1;
                    return;
                }

                // Both checks run before waiting on x.exe. Their results alone decide the restarts
                // below, so a helper that was not running is never started afterwards.
                bool wasTimerRunning = ShutdownTimer(logLines);
                bool wasXCDownloadAppletRunning = ShutdownXCDownloadApplet(logLines);

                // Wait for Jalterel to close
                WaitForJalterelToClose(logLines);

                // A failed update only sets the exit code. The helpers that were stopped are still
                // restarted.
                if (!DoSmallUpdates(logLines, out rebootInitiated))
                {
                    Environment.ExitCode = -1;
                }

                if (wasXCDownloadAppletRunning)
                {
                    // The reboot flag makes the restart go through RunOnce rather than starting
                    // the process now.
                    RestartXCDownloadApplet(logLines, rebootInitiated);
                }

                if (wasTimerRunning)
                {
                    RestartTimer(logLines, rebootInitiated);
                }
            }
            catch (Exception ex)
            {
                // Only the message is recorded and the exit code is left as it was. An unexpected
                // exception can therefore end with exit code 0 unless a failure set it earlier.
                logLines.Add(String.Format("Error: {0}", ex.Message));
            }
            finally
            {
                Log(logLines);
                // This runs after Log has written the file, so any warning it adds to logLines
                // does not reach SmallUpdate.log.
                RestartJalterelIfNeeded(logLines, rebootInitiated);
            }
        }

        /// <summary>
        /// Returns a subfolder of the TEMP directory and creates it on first use. It returns null
        /// if TEMP is unset or empty, if that directory does not exist, or if any IO call throws.
        /// DoSmallUpdate then falls back to the patch folder for msiexec logs.
        /// </summary>
        private static string OutputPath
        {
            get
            {
                try
                {
                    String dir = Environment.GetEnvironmentVariable("temp");
                    if (String.IsNullOrEmpty(dir)) return null;
                    if (!Directory.Exists(dir)) return null;

                    dir = Path.Combine(dir, "Fendanex");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    return dir;
                }
                catch
                {
                    return null;
                }
            }
        }

        private static String GetMspOptions(DirectoryInfo dir)
        {
            // The file is read at most once per run. Setting the field to empty before reading
            // means a missing or unreadable file is not retried on later calls.
            if (_mspOptions == null)
            {
                _mspOptions = String.Empty;

                try
                {
                    String filename = Path.Combine(dir.FullName, "SmallUpdate.prm");
                    if (File.Exists(filename))
                    {
                        // The whole file text, including any line breaks, is later appended
                        // verbatim to the msiexec arguments.
                        _mspOptions = File.ReadAllText(filename);
                    }
                }
                catch
                {
                }
            }

            return _mspOptions;
        }

        private static bool InitializeDirectories(List<string> logLines)
        {
            try
            {
                // Used only for the first log line. The launch directory is decided below.
                String applicationDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                logLines.Add(String.Format("Path: {0}  Command-line: {1}", applicationDir, Environment.CommandLine));

                String[] args = Environment.GetCommandLineArgs();
                // Switches are matched case-insensitively. Index 0 is the program path, which
                // never matches a switch.
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i].ToLower())
                    {
                        case "/path":
                            {
                                // A trailing "/path" with no value is ignored, which leaves the
                                // fallback below in effect.
                                if (i >= args.Length - 1) continue;
                                // When /path appears more than once, the last occurrence wins.
                                _launchDir = new DirectoryInfo(args[i + 1]);
                                break;
                            }
                        case "/silent":
                            {
                                _silent = true;
                                break;
                            }
                    }
                }

                if (_launchDir == null)
                {
                    _launchDir = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as an invalid path passed to DirectoryInfo, aborts the
                // whole run before anything is stopped.
                logLines.Add(String.Format("Error: Could not initialize directories.  Reason '{0}'", ex.Message));
                return false;
            }

            return true;
        }

        private static bool WaitForJalterelToClose(List<string> logLines)
        {
            // Counts the processes still alive after their wait. Main ignores the result, so
            // updates proceed even if x.exe is still running.
            int remaining = 0;

            try
            {
                // Wait on all 'x.exe' processes.  Different commands use this name for the process
                Process[] processes = Process.GetProcessesByName("x");
                foreach (Process p in processes)
                {
                    // Each process is waited on in turn for up to 10 seconds. With three x.exe
                    // processes the total wait can reach 30 seconds.
                    p.WaitForExit(10 * 1000);
                    if (!p.HasExited)
                    {
                        remaining++;
                        logLines.Add(String.Format("Warning: Jalterel is still running"));
                    }
                }
            }
            catch (Exception ex)
            {
                logLines.Add(String.Format("Warning: Waiting for Jalterel to close.  Reason '{0}'", ex.Message));
                return false;
            }

            return (remaining == 0);
        }

        private static string SilentArgument
        {
            get
            {
                // The leading space lets the value be concatenated directly after other arguments.
                return (_silent) ? " /silent" : String.Empty;
            }
        }

        private static string StartedByArgument
        {
            get { return " /started_by SmallUpdate"; }
        }

        private static bool ShutdownTimer(List<string> logLines)
        {
            // Check for Timer
            bool wasTimerRunning = false;
            bool errorKillingTimer = false;

            try
            {
                // If listing processes throws, a kill is still sent because the timer state is
                // unknown. The method then returns false, so the timer is not restarted later.
                wasTimerRunning = Process.GetProcessesByName("timer").Length > 0;
            }
            catch
            {
                errorKillingTimer = true;
            }

            if (wasTimerRunning || errorKillingTimer)
            {
                try
                {
                    // Shutdown Timer
                    ProcessStartInfo startInfo = new ProcessStartInfo("timer.exe")
                    {
                        WorkingDirectory = _launchDir.FullName,
                        Arguments = "/kill" + SilentArgument
                    };

                    // The kill command is started without waiting for it to finish or checking its
                    // exit code.
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    logLines.Add(String.Format("Warning: Could not shutdown Scheduler.  Reason '{0}'", ex.Message));
                }
            }

            return wasTimerRunning;
        }

        private static bool ShutdownXCDownloadApplet(List<string> logLines)
        {
            bool wasXCDownloadAppletRunning = false;
            bool errorKillingXCDownloadApplet = false;

            try
            {
                // Same pattern as ShutdownTimer. A failed process query still sends /kill but
                // reports the applet as not running.
                wasXCDownloadAppletRunning = Process.GetProcessesByName("XCDownloadApplet").Length > 0;
            }
            catch
            {
                errorKillingXCDownloadApplet = true;
            }

            if (wasXCDownloadAppletRunning || errorKillingXCDownloadApplet)
            {
                try
                {
                    //Shutdown XCDownloadApplet
                    ProcessStartInfo startInfo = new ProcessStartInfo("XCDownloadApplet.exe")
                    {
                        WorkingDirectory = _launchDir.FullName,
                        Arguments = "/kill"
                    };

                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    logLines.Add(String.Format("Warning: Could not shutdown XactContents Download Applet.  Reason '{0}'", ex.Message));
                }
            }

            return wasXCDownloadAppletRunning;
        }

        /// <summary>
        /// Registers the program in the current user's RunOnce key so Windows starts it at the next
        /// logon after the reboot. The value name is "Post SmallUpdate - " plus the file name, so
        /// registering the same executable twice overwrites the earlier entry.
        /// </summary>
        private static bool LaunchOnReboot(List<string> logLines, ProcessStartInfo startInfo)
        {
            try
            {
                string filename = Path.GetFileName(startInfo.FileName);
                const string subKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey, true);
                if (key == null)
                {
                    logLines.Add(String.Format("Warning: Could not schedule {0} to start on reboot.  Reason '{1}'", filename, "Could not open RunOnce registry key"));
                    return false;
                }

                // Builds a quoted full path from WorkingDirectory and the file name, followed by
                // the arguments as they are. For example, C:\App with timer.exe and "/hidden"
                // gives "C:\App\timer.exe" /hidden. The XCDownloadApplet has empty arguments,
                // which leaves a trailing space.
                string value = String.Format("\"{0}\\{1}\" {2}", startInfo.WorkingDirectory, filename, startInfo.Arguments);
                key.SetValue(String.Format("Post SmallUpdate - {0}", filename), value);
                key.Close();
            }
            catch (Exception ex)
            {
                logLines.Add(String.Format("Warning: Could not schedule {0} to start on reboot.  Reason '{1}'", startInfo.FileName, ex.Message));
                return false;
            }

            return true;
        }

        private static bool RestartTimer(List<string> logLines, bool rebootInitiated)
        {
            bool success = true;

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("timer.exe")
                {
                    WorkingDirectory = _launchDir.FullName,
                    Arguments = "/hidden"
                };

                // On the reboot path only "/hidden" is registered. The value computed in the else
                // branch is added only for an immediate start.
                if (rebootInitiated)
                {
                    if (!LaunchOnReboot(logLines, startInfo))
                    {
                        success = false;
                    }
                }
                else
                {
                    byte[] key1 = Encoding.UTF8.GetBytes("TIMER_KEY_PLACEHOLDER");
                    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                    string key2 = Encoding.UTF8.GetString(md5.ComputeHash(key1));
                    // The computed text is placed before "/hidden", so the timer receives it as
                    // its first argument.
                    startInfo.Arguments = key2 + " " + startInfo.Arguments;
                    Process.Start(startInfo);
                }
            }
            catch (Exception ex)
            {
                logLines.Add(String.Format("Warning: Could not restart Scheduler.  Reason '{0}'", ex.Message));
                success = false;
            }

            return success;
        }

        private static bool RestartXCDownloadApplet(List<string> logLines, bool rebootInitiated)
        {
            bool success = true;

            try
            {
                // No arguments are passed, so the applet starts the same way whether run now or
                // from RunOnce.
                ProcessStartInfo startInfo = new ProcessStartInfo("XCDownloadApplet.exe")
                {
                    WorkingDirectory = _launchDir.FullName
                };

                if (rebootInitiated)
                {
                    if (!LaunchOnReboot(logLines, startInfo))
                    {
                        success = false;
                    }
                }
                else
                {
                    Process.Start(startInfo);
                }
            }
            catch (Exception ex)
            {
                logLines.Add(String.Format("Warning: Could not restart XactContents Download Applet.  Reason '{0}'", ex.Message));
                success = false;
            }

            return success;
        }

        private static bool RestartJalterelIfNeeded(List<string> logLines, bool rebootInitiated)
        {
            bool success = true;

            // Should we restart Jalterel?
            int ndx = Environment.CommandLine.ToLower().IndexOf("/LaunchJalterel".ToLower());
            // "/LaunchJalterel" is searched for anywhere in the raw command line, ignoring case.
            // Everything after it is forwarded to x.exe, followed by the silent and started_by
            // switches. For example, "... /LaunchJalterel /open" without /silent gives " /open
            // /started_by SmallUpdate". If /silent came after the switch, it is forwarded twice.
            if (ndx >= 0)
            {
                try
                {
                    // Restart Jalterel
                    ProcessStartInfo startInfo = new ProcessStartInfo("x.exe")
                    {
                        WorkingDirectory = _launchDir.FullName,
                        Arguments = Environment.CommandLine.Substring(ndx + "/LaunchJalterel".Length) + SilentArgument + StartedByArgument
                    };

                    if (rebootInitiated)
                    {
                        if (!LaunchOnReboot(logLines, startInfo))
                        {
                            success = false;
                        }
                    }
                    else
                    {
                        Process.Start(startInfo);
                    }
                }
                catch (Exception ex)
                {
                    logLines.Add(String.Format("Warning: Could not launch Jalterel.  Reason '{0}'", ex.Message));
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Adds each subfolder named SmallUpdate.&lt;positive integer&gt; to the list, keyed by
        /// that integer. It returns false only if enumerating throws; finding no folders still
        /// returns true.
        /// </summary>
        private static bool GatherSmallUpdates(DirectoryInfo dir, SortedList<int, DirectoryInfo> list, List<string> logLines)
        {
            bool found = false;

            try
            {
                foreach (DirectoryInfo subDir in dir.GetDirectories("SmallUpdate.*"))
                {
                    string[] parts = subDir.Name.Split('.');
                    // Requiring exactly two parts rejects names with extra dots, such as
                    // SmallUpdate.5.old.
                    if (parts.Length == 2)
                    {
                        int id;
                        // A failed parse leaves id at 0, so non-numeric names are skipped by the
                        // check below, and so are zero and negative ids.
                        int.TryParse(parts[1], out id);
                        if (id > 0)
                        {
                            // Don't allow duplicates.  Prevents user from manually copying an id less than part of an id greater than installed
                            if (!list.ContainsKey(id))
                            {
                                list.Add(id, subDir);
                                found = true;
                                logLines.Add(String.Format("Info: SmallUpdate {0} found at '{1}'", id, subDir.FullName));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logLines.Add(String.Format("Error: Could not gather SmallUpdates.  Reason: '{0}'", ex.Message));
                return false;
            }

            if (!found)
            {
                logLines.Add(String.Format("Info: No SmallUpdates found in '{0}'", dir.FullName));
            }

            return true;
        }

        private static bool DoSmallUpdates(List<string> logLines, out bool rebootInitiated)
        {
            int errorCount = 0;

            rebootInitiated = false;

            SortedList<int, DirectoryInfo> dirList = new SortedList<int, DirectoryInfo>();

            // Gather SmallUpdates found in Launch directory
            if (!GatherSmallUpdates(_launchDir, dirList, logLines))
            {
                return false;
            }

            // No folders means nothing to do, which counts as success.
            if (dirList.Count == 0) return true;

            // SortedList keys come out in ascending order. With ids 3, 7 and 12, folders 3 and 7
            // are only recorded and deleted, and only 12 runs msiexec.
            foreach (int id in dirList.Keys)
            {
                // The last key of a SortedList is the largest id.
                bool isLastOne = (id == dirList.Keys[dirList.Count - 1]);

                // Only the last update installs its patches, but all of the updates immediately clean things up.
                if (!DoSmallUpdate(id, isLastOne, dirList[id], logLines, out rebootInitiated))
                {
                    errorCount++;
                }
            }

            return (errorCount == 0);
        }

        /// <summary>
        /// Each default is added only if the user options do not already mention it. The /l and /q
        /// checks ignore case, while the property-name checks are case-sensitive. For example,
        /// options "/qb" give: /p "x.msp" /L*+ "log" REINSTALL=ALL REINSTALLMODE=omus
        /// REBOOT=ReallySuppress /qb.
        /// </summary>
        private static string GetMspArgs(FileInfo mspFile, string logFilename, string mspOptions)
        {
            const string fmtMspBase = "/p \"{0}\"";
            const string fmtMspOption = " /L*+ \"{0}\"";
            const string fmtMspQuite = " /qn";
            const string fmtReinstallOn = " REINSTALL=ALL";
            const string fmtReinstallModeOn = " REINSTALLMODE=omus";
            const string fmtNoReboot = " REBOOT=ReallySuppress";
            const string fmtExtraArgs = " {0}";

            string mspCommandLine = String.Format(fmtMspBase, mspFile.FullName);

            string options = mspOptions ?? String.Empty;
            string optionsAsLower = options.ToLower();

            // Log file unless specified by user
            if (!optionsAsLower.Contains("/l"))
            {
                mspCommandLine += String.Format(fmtMspOption, logFilename);
            }

            // Quite mode unless specified by user
            if (!optionsAsLower.Contains("/q"))
            {
                mspCommandLine += String.Format(fmtMspQuite);
            }

            // ReInstall all unless specified by user
            if (!options.Contains("REINSTALL="))
            {
                // REINSTALL=ALL with REINSTALLMODE=omus has msiexec reinstall all features from
                // the patched package.
                mspCommandLine += String.Format(fmtReinstallOn);
            }

            // ReInstallMode all unless specified by user
            if (!options.Contains("REINSTALLMODE="))
            {
                mspCommandLine += String.Format(fmtReinstallModeOn);
            }

            // Suppress reboot unless specified otherwise by user
            if (!options.Contains("REBOOT="))
            {
                mspCommandLine += String.Format(fmtNoReboot);
            }

            // Use any user specified arguments
            if (options.Length > 0)
            {
                mspCommandLine += String.Format(fmtExtraArgs, options);
            }

            return mspCommandLine;
        }

        private static bool DoSmallUpdate(int id, bool lastOne, DirectoryInfo dir, List<string> logLines, out bool rebootInitiated)
        {
            rebootInitiated = false;

            FileInfo[] files;
            try
            {
                // Only .msp files directly in the folder are used, in the order GetFiles returns
                // them.
                files = dir.GetFiles("*.msp", SearchOption.TopDirectoryOnly);
                AppendToLog(logLines, id, String.Format("Info: {0} SmallUpdate files found in '{1}'", files.Length, dir.FullName));
            }
            catch (Exception ex)
            {
                AppendToLog(logLines, id, String.Format("Error: Could not create file list. Reason: '{0}'", ex.Message));
                return false;
            }

            // Earlier ids skip installing and go straight to recording and deleting, because the
            // highest id's patches are what get installed.
            if (lastOne)
            {
                // Install patches
                String logFileDir = OutputPath;
                string mspOptions = GetMspOptions(_launchDir);

                foreach (FileInfo sourceFile in files)
                {
                    string dirLogs = logFileDir;
                    // When OutputPath is unavailable, the msiexec log is written next to the
                    // patch.
                    if (String.IsNullOrEmpty(dirLogs)) dirLogs = sourceFile.Directory.FullName;

                    // The log name is the patch's base name, so fix1.msp logs to fix1.log. Patches
                    // with the same base name share a log, which /L*+ appends to.
                    string logFilename = Path.Combine(dirLogs, Path.GetFileNameWithoutExtension(sourceFile.Name) + ".log");
                    string mspCommandLine = GetMspArgs(sourceFile, logFilename, mspOptions);

                    // Install via msiexec
                    ProcessStartInfo startInfo = new ProcessStartInfo("msiexec.exe")
                    {
                        WorkingDirectory = sourceFile.Directory.FullName,
                        Arguments = mspCommandLine
                    };

                    Process p = Process.Start(startInfo);
                    if (p == null)
                    {
                        AppendToLog(logLines, id, String.Format("Error: Could not start process '{0}'", sourceFile.FullName));
                        return false;
                    }

                    // There is no timeout, so a stuck msiexec blocks the whole run.
                    p.WaitForExit();
                    switch (p.ExitCode)
                    {
                        case 0:
                            break;

                        case 1641:
                            {
                                // Msiexec.exe instructed user to restart the host computer.  Unless you used the REBOOT property to
                                // suppress restarts, Msiexec.exe will return a value of 1641 to indicate a restart has been initiated
                                rebootInitiated = true;
                                AppendToLog(logLines, id, String.Format("Info: '{0}' return an exit code of {1}", sourceFile.FullName, p.ExitCode));
                                break;
                            }

                        // 3010 is logged but does not set rebootInitiated, so the helpers are
                        // started immediately.
                        case 3010:
                            {
                                // Msiexec.exe requires a reboot. The user needs to wait until the installation (or patch) is complete
                                // before restarting the host computer.
                                AppendToLog(logLines, id, String.Format("Info: '{0}' return an exit code of {1}", sourceFile.FullName, p.ExitCode));
                                break;
                            }

                        default:
                            {
                                // The remaining .msp files are not run, and this folder is neither
                                // recorded nor deleted, so it is gathered again on the next run.
                                AppendToLog(logLines, id, String.Format("Error: '{0}' return an exit code of {1}", sourceFile.FullName, p.ExitCode));
                                return false;
                            }
                    }
                }
            }

            // Update SmallUpdate.dat
            string msg;
            // The id is recorded only after every patch in the folder succeeded, or when the
            // folder was skipped.
            if (!UpdateSmallUpdateDat(id, out msg))
            {
                AppendToLog(logLines, id, String.Format("Error: Could not update DAT file.  Reason '{0}'", msg));
                return false;
            }
            AppendToLog(logLines, id, String.Format("Info: {0}.", (lastOne) ? "Succeeded" : "Skipped"));

            // Delete directory
            try
            {
                // Deletes recursively. On failure only a warning is logged, and the folder stays
                // in place and is gathered again on the next run.
                dir.Delete(true);
            }
            catch (Exception ex)
            {
                AppendToLog(logLines, id, String.Format("Warning: Could not delete directory '{0}'.  Reason: '{1}'", dir.FullName, ex.Message));
            }

            return true;
        }

        /// <summary>
        /// SmallUpdate.dat holds comma-separated ids. Given "3,7", adding 12 writes "3,7,12".
        /// Entries are compared as exact strings, so " 7" with a space would not match 7.
        /// </summary>
        private static bool UpdateSmallUpdateDat(int id, out string reason)
        {
            reason = null;
            string filename = Path.Combine(_launchDir.FullName, "SmallUpdate.dat");
            List<string> list = new List<string>();

            try
            {
                if (File.Exists(filename))
                {
                    // Read contents of .dat file
                    string contents = File.ReadAllText(filename);
                    // Parse records into collection (if not empty)
                    if (contents.Length > 0)
                    {
                        // An empty file yields an empty list rather than one empty entry.
                        list.AddRange(contents.Split(new char[] { ',' }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Could not read .dat
                reason = ex.Message;
                return false;
            }

            string value = id.ToString();

            // Add id to the collection, if it's not already there
            if (!list.Contains(value))
            {
                list.Add(id.ToString());

                try
                {
                    // Write records in collection back to file
                    File.WriteAllText(filename, String.Join(",", list.ToArray()));
                }
                catch (Exception ex)
                {
                    // Could not write .dat
                    reason = ex.Message;
                    return false;
                }
            }

            return true;
        }

        private static void AppendToLog(List<string> logLines, int id, String message)
        {
            // Prefixes each message with its update id so the entries can be told apart in the
            // shared log.
            logLines.Add(String.Format("SmallUpdate {0}: {1}", id, message));
        }

        /// <summary>
        /// Rewrites the whole log file. It reads the existing lines, adds a timestamped separator
        /// block and this run's messages, then writes everything back, so the file grows with every
        /// run.
        /// </summary>
        private static bool Log(List<string> logLines)
        {
            String filename = null;

            try
            {
                filename = Path.Combine(_launchDir.FullName, "SmallUpdate.log");
                List<string> list = new List<string>();
                if (File.Exists(filename))
                {
                    list.AddRange(File.ReadAllLines(filename));
                }

                list.Add("=============================================================");
                list.Add(String.Format("{0}", DateTime.Now));
                list.Add("=============================================================");

                list.AddRange(logLines);

                File.WriteAllLines(filename, list.ToArray());
            }
            catch (Exception ex)
            {
                // A message box appears even when /silent was given. Main ignores the false
                // result.
                MessageBox.Show(String.Format("Could not write to log file '{0}'.  Reason '{1}'", filename, ex.Message));
                return false;
            }

            return true;
        }
    }
}
