using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Core.Data
{
    /// <summary> 
    /// This class contains helpers that can launch other Jalterel applications 
    /// and helpers that can query them about their status. 
    /// </summary> 
    public class XWApplications
    {
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        public static string ServicePackProcessName { get; set; }

        /// <summary>
        /// Returns " quiet" if this app is running in quiet mode. (based on the quiet command line parameter)
        /// </summary>
        public static String QuietArgument
        {
            get
            {
                if (ApplicationData.Quiet)
                {
                    // Leading space is part of the value so the pieces can be joined straight on,
                    // e.g. " /quiet".
                    return String.Format(" /{0}", XwCommandLine.IDToString(ParameterID.Quiet));
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns " silent" if this app is running in silent mode. (based on the silent command line parameter)
        /// </summary>
        private static String GetSilentArgument(bool silent)
        {
            if (silent)
            {
                return String.Format(" /{0}", XwCommandLine.IDToString(ParameterID.Silent));
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns " silent" if this app is running in silent mode. (based on the silent command line parameter)
        /// </summary>
        public static String SilentArgument
        {
            get { return GetSilentArgument(ApplicationData.Silent); }
        }

        /// <summary> Get the ServicePackingVersionArgument for launching other Applications</summary> 
        public static String ServicePackingVersionArgument 
        { 
            get 
            { 
                if (!String.IsNullOrEmpty(ApplicationData.ServicePackingVersion)) 
                { 
                    // The value is quoted so a version holding spaces stays one argument, e.g.
                    // /service_packing_version "2.1 b".
                    return String.Format(" /{0} \"{1}\"", XwCommandLine.IDToString(ParameterID.ServicePackingVersion), ApplicationData.ServicePackingVersion); 
                } 
                else 
                { 
                    return String.Empty; 
                } 
            } 
        }

        /// <summary> Get the DataPathOverrideArgument for launching other Applications</summary> 
        public static String DataPathOverrideArgument 
        { 
            get 
            {
                string args = (String.IsNullOrEmpty(Paths.DataPathOverride) ? String.Empty : String.Format(" /{0} \"{1}\"", XwCommandLine.IDToString(ParameterID.DataPath), Paths.DataPathOverride));
                // A path ending in a backslash would leave \" just before the closing quote, which
                // the command-line parser reads as an escaped quote; doubling it to \\" keeps the
                // quote closing the argument.
                return args.Replace("\\\"", "\\\\\"");
            } 
        }

        /// <summary> Get the ParametersToPassThrough for launching other Applications</summary> 
        /// Returns the arguments from the command line that should be passed through to apps that this one launches. 
        /// Possible parameters passed through may include the quiet and silent flags, the path of the eBase, and the 
        /// servicepacking version. 
        /// <param name="includeServicePackingVersion">Whether or not to include the servicepacking version in the arguments.</param> 
        /// <param name="includeDataPathOverride">Whether or not to include the data path override in the arguments.</param> 
        /// <returns>String of the command line arguments passed into this application, surrounded by spaces.</returns> 
        private static String PassThroughParameters(bool includeServicePackingVersion, bool includeDataPathOverride)
        {
           // Every piece starts with a space, so the result is either empty or a run of " /switch"
           // parts joined onto the caller's arguments.
           return "" +
                    (includeServicePackingVersion ? ServicePackingVersionArgument : String.Empty) +
                    (includeDataPathOverride ? DataPathOverrideArgument : String.Empty) +
                    SilentArgument + QuietArgument;
        }
        #region Application Launching
        /// <summary> Launches an application.</summary> 
        /// <param name="exeName">The name of the .exe file to run, with extension. (ex: xnetcommunicate.exe)</param> 
        /// <param name="arguments">
        /// The additional command line arguments to pass.
        /// This should not include the arguments obtained from parametersToPassThrough; those will be included automatically.
        /// </param> 
        /// <returns>
        /// The launched process.  NULL if the process failed to start.
        /// If you want, you can attach an OnExited delegate. 
        /// You can also block waiting for an exit, and it will exit. 
        /// </returns> 
        private static Process LaunchApplication(String exeName, String arguments, bool includeDataPathOverride)
        {
            // The working directory is set to the software folder so the launched tool finds its
            // files beside it.
            ProcessStartInfo procInfo = new ProcessStartInfo(Path.Combine(Paths.WorkingSoftwarePath, exeName))
            {
                WorkingDirectory = Paths.WorkingSoftwarePath,
                Arguments = arguments + PassThroughParameters(true, includeDataPathOverride),
                UseShellExecute = false,
            };
            Log.WriteLog(LogLevel.Essential, String.Format("Launching {0} in {1} with arguments {2}", procInfo.FileName, procInfo.WorkingDirectory, procInfo.Arguments));
            return Process.Start(procInfo);
        }
        /// <summary> Launches Jalterel.</summary> 
        /// <param name="arguments">The additional command line arguments to pass to Jalterel.</param> 
        /// <returns>The launched process.  NULL if the process failed to start.  If you want, you can attach an OnExited delegate.  You can also block waiting for an exit, and it will exit.</returns> 
        public static Process LaunchJalterel(String arguments)
        {
            // always include the DataPathOverride when launching the main app
            return LaunchApplication("x.exe", arguments, true);
        }

        /// <summary> Launches usage timer</summary> 
        /// <param name="arguments">The additional command line arguments to pass to the timer.</param> 
        /// <returns>The launched process.  NULL if the process failed to start.  If you want, you can attach an OnExited delegate.  You can also block waiting for an exit, and it will exit.</returns> 
        public static Process LaunchTimer(string user, string arguments)
        {
            // The secret key is an MD5 hash of the magic prod-code below, which must also match
            // what the code is expecting at the other end in timer.exe.
            byte[] secretKeyOriginal = Encoding.UTF8.GetBytes("TIMER_PROD_CODE_PLACEHOLDER");
            String secretKey;
            using (var hashGenerator = new MD5CryptoServiceProvider())
            {
                // The hash bytes are turned into text with UTF-8; the receiving program must build
                // its key the same way for the two to match.
                byte[] secretKeyHashed = hashGenerator.ComputeHash(secretKeyOriginal);
                secretKey = Encoding.UTF8.GetString(secretKeyHashed);
            }

            // Must put this first since it may contain dashes, and the function below doesn't know how to quote them.
            return LaunchApplication("timer.exe", string.Format("{0} {1} /user {2}", secretKey, arguments, user), false);
        }

        public static void StopTimer(Process p)
        {
            if(p != null)
            {
                try
                {
                    // A graceful close is tried first; a process without a main window, or still
                    // running 5 seconds after the close request, is killed.
                    if (!p.CloseMainWindow() || !p.WaitForExit(5000)) p.Kill();
                    p.Close();
                }
                catch (Exception)
                {
                    p.Kill();
                }
            }
        }

        /// <summary> Launches backup</summary> 
        /// <param name="arguments">The additional command line arguments to pass to backup.</param> 
        /// <returns>The launched process.  NULL if the process failed to start.  If you want, you can attach an OnExited delegate.  You can also block waiting for an exit, and it will exit.</returns> 
        public static Process LaunchBackup(string arguments)
        {
            return LaunchApplication("backup.exe", arguments, true);
        }

        /// <summary>Launches the data migration tool (written from its callers: CustomUI's installer and 041's migration
        /// notice start it with MigrationParameters' arguments).</summary>
        /// <returns>The launched process; NULL if it failed to start.</returns>
        public static Process LaunchTrickler(string arguments)
        {
            return LaunchApplication("DataMigrationTool.exe", arguments, true);
        }

        /// <summary>
        /// Launches SmallUpdate and records it as a running process that blocks Jalterel.
        /// </summary>
        public static Process LaunchSmallUpdate(string arguments)
        {
            Process p = LaunchApplication("smallUpdate.exe", arguments, true);

            string reason;
            // The block record is written whether or not the launch gave a process; a failure is
            // reported only through reason, which is dropped here.
            BlockedJalterelUntilDone(p, out reason);

            return p;
        }

        private static string GetBlockFilename()
        {
            string path = null;
            try
            {
                // Falls back to a bare file name, in the current directory, when TEMP is unset,
                // missing or the folder cannot be made.
                string tempDirectory = Environment.GetEnvironmentVariable("temp");
                if (string.IsNullOrEmpty(tempDirectory) == false && Directory.Exists(tempDirectory))
                {
                    path = Path.Combine(tempDirectory, "Fendanex");
                    if (Directory.Exists(path) == false) Directory.CreateDirectory(path);
                }
            }
            catch
            {
                // Go with our local directory backup plan
                path = null;
            }

            if (string.IsNullOrEmpty(path) == false)
            {
                // We have a good path, use it.
                return Path.Combine(path, "process.dat");
            }

            return "process.dat";
        }

        /// <summary>
        /// Informs other processes that an executable is running that prevents Jalterel from launching.
        /// Just because this function returns back doesn't mean that the given process is done, it only means that
        /// we have told other parts of the code it is running.
        /// </summary>
        /// <param name="process">The process to check</param>
        public static bool BlockedJalterelUntilDone(Process process, out string reason)
        {
            try
            {
                // Get a list of items currently running
                var currentInformation = new System.Collections.Generic.List<string> {string.Format("{0}|{1}|{2}", Paths.ExecutingAssemblyPath, process.Id,process.ProcessName)};
                
                //take information from existing file if it exists

                var filename = GetBlockFilename();
                if (File.Exists(filename))
                {
                    var existingInformation = File.ReadAllLines(filename);
                    foreach (var item in existingInformation)
                    {
                        // The new entry is kept first and older entries follow; nothing is ever
                        // removed from the file here.
                        currentInformation.Add(item);
                    }
                }
                File.WriteAllLines(filename, currentInformation.ToArray());
            }
            catch (System.Exception e)
            {
                reason = e.Message;
                return false;
            }
            reason = null;

            return true;

        }
        #endregion

        #region Utility
        public static Process LaunchReportDesigner(string user, string profileCode)
        {
            // When a data path override is set, two empty quoted arguments are added after the
            // profile code so the tool sees the expected argument count.
            String args = Paths.DataPathOverride.Length > 0 ? " \"\" \"\"" : String.Empty;
            return LaunchApplication("reportdesigner.exe", String.Format("{0} {1}{2}", user, profileCode, args), true);
        }
        #endregion	
		
        /// <summary> Launches a communicate session for transfer actions.</summary> 
        /// <param name="flags">A boolean group of transfer actions.</param> 
        /// <param name="style">Whether or not the transfer is finalized.</param> 
        /// <returns>The launched process.</returns> 
        public static Process LaunchXnetCommunicate(String flags, Int32 style, String user, bool silent)
        {
            return LaunchXnetCommunicate(flags, style, user, -1, silent);
        }

        public static Process LaunchXnetCommunicate(String flags, Int32 style, String user, Int32 type, bool silent)
        {
            // The process-wide silent switch wins; the silent flag is only used when this process
            // is not silent itself.
            String silentArg = SilentArgument;
            if (silentArg.Length == 0)
            {
                silentArg = GetSilentArgument(silent);
            }

            String userArg = string.IsNullOrEmpty(user) ? string.Empty : " " + user;
            // The type is always written, -1 when the caller has none, so it keeps its place after
            // the optional user.
            String arguments = String.Format("{0} {1}{2}{3}{4}", flags, style, userArg, " " + type, silentArg);
            return LaunchApplication("xnetcommunicate.exe", arguments, true);
        }

        /// <summary> Launch PatcherUI . </summary> 
        /// <returns>The launched process.</returns> 
        public static Process LaunchPatcherUI() 
        {
            // In silent mode no patcher UI is shown at all.
            if (ApplicationData.Silent) return null;
            
            try
            {
                string workSftPath = Paths.WorkingSoftwarePath;
                var workPatcherExe = new FileInfo(Path.Combine(workSftPath, "patcherui.exe"));
                
                var workingResFile = new FileInfo(Path.Combine(workSftPath, "Core.Data.Res.dll"));

                var workingInterface = new FileInfo(Path.Combine(workSftPath, "Core.Sys.dll"));

                if (!File.Exists(workPatcherExe.FullName) || !File.Exists(workingResFile.FullName) || !File.Exists(workingInterface.FullName))
                {
                    return null;
                }
            
                string logFolderPath = Paths.LogPath;
                if (!Directory.Exists(logFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(logFolderPath);
                    }
                    catch
                    {
                    }
                }
                
                // The patcher and the two libraries it needs are run from copies in the log
                // folder, so the files in the software folder are not in use and can be replaced.
                var patcherExe = new FileInfo(Path.Combine(logFolderPath, "patcherui.exe"));
                var resFile = new FileInfo(Path.Combine(logFolderPath, "Core.Data.Res.dll"));  
                var interfaceDll = new FileInfo (Path.Combine(logFolderPath, "Core.Sys.dll"));

                string path = patcherExe.FullName;
                // we copy the files to the log directory so that patcher will be able to update the originals
                try
                {
                    //Copy the files from Software to the LOG/PATCH temporary directory
                    File.Copy(workPatcherExe.FullName, path, true);
                    File.Copy(workingResFile.FullName, resFile.FullName, true);
                    File.Copy(workingInterface.FullName, interfaceDll.FullName, true);
                }
                catch
                {
                }

                // Localised resource libraries are copied into matching culture subfolders so the
                // copied patcher can still load them.
                try
                {
                    //Copy the resource files
                    var workSoftPath = new DirectoryInfo(workSftPath);
                    var subDirs = workSoftPath.GetDirectories();

                    foreach (var subDir in subDirs)
                    {
                        var resFileTmp = new FileInfo(Path.Combine(subDir.FullName, "Core.Data.Res.resources.dll"));
                        if (resFileTmp.Exists)
                        {
                            var destination = new FileInfo(Path.Combine(Path.Combine(logFolderPath, subDir.Name), resFileTmp.Name));
                            if (!destination.Directory.Exists)
                            {
                                destination.Directory.Create();
                            }
                            resFileTmp.CopyTo(destination.FullName, true);
                        }
                    }
                }
                catch
                {
                }

                // Copy errors are swallowed above; this check is what decides whether the copies
                // are usable.
                if (!File.Exists(path) || !File.Exists(resFile.FullName) || !File.Exists(interfaceDll.FullName))
                {
                    return null;
                }

                //if we have copy the files the applications will patcher uses are the log directory so any 
                //updated files won't be in use.

                String arguments = String.Format("/registry \"{0}\" /product \"{1}\" /version \"{2}\"",
                                               Core.Sys.Registry.GlobalBaseRegistryKey,
                                               ApplicationData.GetProductForDisplay(false),
                                               VersionData.CurrentVersionActualValue);

                ProcessStartInfo procInfo = new ProcessStartInfo(path)
                {
                    WorkingDirectory = patcherExe.Directory.FullName,
                    Arguments = arguments + PassThroughParameters(false, false),
                    UseShellExecute = false,
                };

                return Process.Start(procInfo);
                
            }
            catch
            {
            }

            return null;
        }

        
        public static bool CheckForSmallUpdates()
        {
            try
            {
                DirectoryInfo smallUpdatesDirectory = new DirectoryInfo(Paths.SoftwareCorePath);
                // Any folder named SmallUpdate.* in the core software path counts as a pending
                // update.
                var subDirs = smallUpdatesDirectory.GetDirectories("SmallUpdate.*");
                return (subDirs.Length > 0);
            }
            catch
            {
            }
            return false;
        }
		
        /// <summary> Hands off execution to the SmallUpdate process as defined by that process.</summary> 
        public static void ApplySmallUpdates(bool relaunchJalterel)
        {
            try
            {
                String arguments = String.Format("/path \"{0}\"", Paths.SoftwareCorePath);
                LaunchSmallUpdate(arguments + (relaunchJalterel ? " /LaunchJalterel" : string.Empty));
            }
            catch
            {}
        }

        // UpdateFileDirectory and Unzip: named by 041 (DesktopUpdateModel, PatcherMessage) and 103 (NotificationItem),
        // which no version of this class held. Written from those callers: the desktop updater downloads each update
        // zip into this folder (after creating Paths.UpdatePath) and the patcher is looked for beside the zips.

        /// <summary>
        /// The folder update files are downloaded to (Paths.UpdatePath), with a trailing separator so a file name can be
        /// appended directly.
        /// </summary>
        public static string UpdateFileDirectory
        {
            get { return Paths.UpdatePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Inflates every file of the zip archive zipFileName into destinationFolder. False with the reason in
        /// errorMessage when the archive cannot be read or a file cannot be written.
        /// </summary>
        public static bool Unzip(string zipFileName, string destinationFolder, out string errorMessage)
        {
            return new Core.Sys.XactZip().UnzipAll(zipFileName, destinationFolder, false, out errorMessage);
        }
    }
}
