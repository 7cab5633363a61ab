using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Core.Busi;
using Core.Data.EnvironmentConfig;
using Core.Sys.XactDocs;

namespace XiWrapperShared
{
    public static class XiWrapperUtils
    {
        #region variables and constants

        private static string _blockJalterelWhileProcessIsRunning = "BLOCK_FOR_PROCESS_ID";
        private static string _blockJalterelInstallerFile = "Xi.lck";

        private static FileStream _lockStream;

        #endregion

        #region user32

        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        #region mpr.dll

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WNetGetConnection(
            [MarshalAs(UnmanagedType.LPTStr)] string localName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        #endregion

        #region Jalterel

        /// <summary>
        /// Adds a line to a file indicating that Jalterel is being blocked until this process completes.
        /// </summary>
        /// <param name="reason">If unable to block, populates a reason for the error.</param>
        /// <returns>If the block succeeded.</returns>
        public static bool BlockJalterelUntilDone(out string reason)
        {
            try
            {
                // The read and the later write are separate steps with no lock, so two processes
                // blocking at once can overwrite each other's line.
                GetDataForJalterelBlocking(out Process process, out string filename, out List<string> currentFileLines);

                // Each line is "BLOCK_FOR_PROCESS_ID|<pid>|<name>"; unblocking matches on the
                // second field, so the pid must stay in that position.
                currentFileLines.Add($"{_blockJalterelWhileProcessIsRunning}|{process.Id}|{process.ProcessName}");
                SaveDataForJalterelBlocking(filename, currentFileLines);
            }
            catch (Exception e) // we need to catch and propogate all exceptions here
            {
                reason = e.Message + "\n\r\n\r" + e.StackTrace;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Removes lines from the block file that were specific to this process.
        /// </summary>
        /// <param name="reason">If unable to unblock, populates a reason for the error.</param>
        /// <returns>If the unblock succeeded.</returns>
        [SuppressMessage("Design", "CA1031:Do not catch general exception types",
            Justification = "All error handling is the same at this level.")]
        public static bool UnBlockJalterelForThisProcess(out string reason)
        {
            try
            {
                GetDataForJalterelBlocking(out Process process, out string filename, out List<string> currentFileLines);

                var procId = process.Id.ToString();
                // Lines without a '|' make Split return one element, so indexing [1] throws and
                // the unblock reports failure instead of skipping them.
                currentFileLines.RemoveAll(line => line.Split('|')[1].Equals(procId));
                SaveDataForJalterelBlocking(filename, currentFileLines);
            }
            catch (Exception e) // we need to catch and propogate all exceptions here
            {
                reason = e.Message + "\n\r\n\r" + e.StackTrace;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Reads the list of Jalterel block requests.
        /// </summary>
        /// <param name="process">The current process.</param>
        /// <param name="filename">The filename of the block indicator file.</param>
        /// <param name="currentFileLines">Any existing block request lines.</param>
        private static void GetDataForJalterelBlocking(out Process process, out string filename, out List<string> currentFileLines)
        {
            process = Process.GetCurrentProcess();
            filename = GetBlockFilename();
            currentFileLines = new List<string>();

            if (File.Exists(filename))
            {
                currentFileLines.AddRange(File.ReadAllLines(filename));
            }
        }

        /// <summary>
        /// Saves block request data to a file.
        /// </summary>
        /// <param name="filename">The filename of the block indicator file.</param>
        /// <param name="newLines">The block request lines to save to the file.</param>
        private static void SaveDataForJalterelBlocking(string filename, List<string> newLines)
        {
            // Writing an empty list leaves an empty file rather than deleting it.
            File.WriteAllLines(filename, newLines.ToArray());
        }

        /// <summary>
        /// Gets the filename used to lock the update to Jalterel.
        /// </summary>
        /// <returns>A .dat file in the user's TEMP folder.</returns>
        [SuppressMessage("Design", "CA1031: Do not catch general exception types",
            Justification = "If the environment is missing, file operations should be exception free. Verification using exceptions.")]
        private static string GetBlockFilename()
        {
            string tempDir = null;
            try
            {
                var tempEnv = Environment.GetEnvironmentVariable("temp");
                if (!string.IsNullOrEmpty(tempEnv) && Directory.Exists(tempEnv))
                {
                    tempDir = Path.Combine(tempEnv, "Fendanex");
                    if (!Directory.Exists(tempDir))
                    {
                        Directory.CreateDirectory(tempDir);
                    }
                }
            }
            catch
            {
                tempDir = null;
            }

            // If TEMP is unset, missing or the folder can't be created, the file falls back to a
            // relative name resolved against the current directory, so blockers and the reader may
            // then see different files.
            return !string.IsNullOrEmpty(tempDir)
                ? Path.Combine(tempDir, "process.dat")
                : "process.dat";
        }

        /// <summary>
        /// Determines if Jalterel is open and times out when 10 second wait is expired.
        /// </summary>
        /// <returns>If Jalterel is open.</returns>
        public static bool IsJalterelRunning()
        {
            var jalterelOpen = IsJalterelOpen();
            if (jalterelOpen)
            {
                // If Jalterel is running, wait 10 seconds to see if it closes.
                // This is to allow the user time to do their work / save off data.
                SpinWait.SpinUntil(() => !(jalterelOpen = IsJalterelOpen()), 10000);
            }

            return jalterelOpen;
        }

        /// <summary>
        /// Checks if Jalterel is currently running.
        /// </summary>
        /// <returns>If Jalterel is running.</returns>
        [SuppressMessage("Design", "CA1031: Do not catch general exception types",
            Justification = "A failure should always result in updating.")]
        private static bool IsJalterelOpen()
        {
            try
            {
                // WMI supplies ExecutablePath, which Process cannot reliably read across bitness
                // or sessions; the join on process id links the two lists.
                using (var searcher = new ManagementObjectSearcher("SELECT ProcessId, ExecutablePath FROM Win32_Process"))
                using (var processes = searcher.Get())
                {
                    var xactProcesses = Process.GetProcessesByName("X")
                        .Join(processes.Cast<ManagementObject>(), p => p.Id, mo => (int)(uint)mo["ProcessId"],
                            (p, mo) => new {Path = (string)mo["ExecutablePath"]});
                    // A joined process whose ExecutablePath is null (for example, one not
                    // accessible) makes Contains throw, which lands in the catch.
                    if (xactProcesses.Any(item => item.Path.Contains("\\JalterelDesktop\\")
                                                  || item.Path.Contains("\\Jalterel28\\")
                                                  || item.Path.Contains("\\Jalterel.800.28\\")))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                // Any failure counts as running, so the caller treats an unknown state the same as
                // an open application.
                return true;
            }

            return false;
        }

        #endregion Jalterel

        #region Installer/Update

        /// <summary>
        /// Checks if the Installer or a Patcher process is currently running.
        /// </summary>
        /// <param name="isSilentLaunch">Whether the installer was launched silently.</param>
        /// <returns>If any Installer or Patcher process is running.</returns>
        public static bool IsInstallerOrPatcherRunning(bool isSilentLaunch = false)
        {
            // If it is unable to start the lock AND it's a silent launch it, should not open.
            if (TryStartLock() | isSilentLaunch)
            {
                return false;
            }

            // In this scenario, the lock is "free" and it's not blocked. However, a window may still be open and it's not verified by anything else.
            // While this is a bit of a duplicate, it shouldn't be problematic. The main thought is making sure we don't open 2 active windows.
            var xiInstallerWindow = FindWindow(null, "JalterelInstall");

            if (xiInstallerWindow == IntPtr.Zero)
            {
                xiInstallerWindow = FindWindow(null, "Jalterel");
            }

            if (xiInstallerWindow != IntPtr.Zero)
            {
                SetForegroundWindow(xiInstallerWindow);
            }

            return true;
        }

        /// <summary>
        /// Checks if a process is running which will prevent the installer from making needed updates.
        /// </summary>
        /// <returns>The name of the process preventing update, or null when nothing is preventing the update.</returns>
        public static string AreThereProgramsBlockingUpdate()
        {
            // Names are passed to GetProcessesByName, so they must be process names without the
            // ".exe" extension.
            var xactProcessesThatCantBeRunning = new List<string>();
            xactProcessesThatCantBeRunning.Add("GarroNia");

            foreach (var xactProcess in xactProcessesThatCantBeRunning)
            {
                var procs = Process.GetProcessesByName(xactProcess);
                if (procs.Any())
                {
                    // The first matching name in list order is reported.
                    return xactProcess;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false on any open failure, including reasons other than another holder, such as
        /// access denied.
        /// </summary>
        private static bool TryStartLock()
        {
            var lockFilePath = Path.Combine(Path.GetTempPath(), _blockJalterelInstallerFile);

            try
            {
                // FileShare.None makes a second open of the same file fail while this stream is
                // held, which is what signals another running instance; the stream must stay open
                // until EndLock.
                _lockStream = new FileStream(lockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

                return true;
            }
            catch
            {
                _lockStream = null;
                return false;
            }
        }

        public static void EndLock()
        {
            // EndLock leaves _lockStream set, so calling it again closes an already disposed
            // stream; the file itself is never deleted.
            if (_lockStream != null)
            {
                _lockStream.Close();
                _lockStream.Dispose();
            }
        }

        public static void LoadConfigFromFile(string path, string region, string environment)
        {
            EnvironmentConfigDoc envDoc = new EnvironmentConfigDoc();

            byte[] bin = System.IO.File.ReadAllBytes(path);
            // The file is decrypted as a whole to text, then re-encoded as UTF-8 because Load
            // takes bytes.
            string decryptedText = EnvironmentConfigDoc.Decrypt(bin);

            bin = Encoding.UTF8.GetBytes(decryptedText);
            // A failed load returns silently, leaving EnvironmentConfigReader uninitialized by
            // this call.
            if (!((XactDoc)envDoc).Load(bin, null)) return;

            EnvironmentConfigReader.Initialize(envDoc, region, environment);
        }

        /// <summary>
        /// Gets the UNC path for a mapped drive
        /// </summary>
        /// <param name="originalPath">The path containing the mapped drive</param>
        /// <returns>An updated path with the mapped drive replaced with the actual UNC path</returns>
        public static string GetUNCPath(string originalPath)
        {
            StringBuilder sb = new StringBuilder(512);
            var size = sb.Capacity;

            // look for the {LETTER}: combination ...
            if (originalPath.Length > 2 && originalPath[1] == ':')
            {
                // don't use char.IsLetter here - as that can be misleading
                // the only valid drive letters are a-z && A-Z.
                var c = originalPath[0];
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    // Only the "X:" part is passed; a nonzero result such as for a local or
                    // unmapped drive leaves the path unchanged. size is in and out, starting at
                    // the 512-character capacity.
                    if (WNetGetConnection(originalPath.Substring(0, 2),
                            sb, ref size) == 0)
                    {
                        // TrimEnd removes trailing whitespace the buffer may carry.
                        string uncPath = sb.ToString().TrimEnd();
                        // GetFullPath normalizes the rest of the path; for "Z:\a\b" mapped to
                        // \\srv\share the result is \\srv\share\a\b.
                        string path = Path.GetFullPath(originalPath)
                            .Substring(Path.GetPathRoot(originalPath).Length);
                        return Path.Combine(uncPath, path);
                    }
                }
            }

            return originalPath;
        }

        #endregion
    }
}
