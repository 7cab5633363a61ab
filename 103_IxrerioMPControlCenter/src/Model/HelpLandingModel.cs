/*
 * Backs a help screen: it resolves support web addresses through a network help API and packs
 * diagnostic files into a zip for support staff. The constructor stores the state and starts two
 * URL lookups whose callbacks fill the default URL properties later, so those properties can still
 * be null right after construction. ExportLogsAsync clears a temp folder, copies the newest log
 * files from several places, adds the queues database and an about text file, zips the flat
 * staging folder, deletes it and opens the output folder. Any exception during export makes it
 * retry itself, and each public Set...Url method returns null when the lookup fails.
 */
using Core.Busi;
using Core.Data;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low;
using Core.Sys;
using Core.Sys.Zip;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Interface.ITables;
using Urls = Core.Busi.Urls;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class HelpLandingModel
    {
        /// <summary>
        /// Retries made after a failed export; with 3, a call starting at counter 0 runs at most
        /// four attempts (counter 0, 1, 2, 3).
        /// </summary>
        private const int NUM_TRIES_GET_LOGS = 3;
        /// <summary>
        /// Maximum number of newest files CopyLogsAsync takes from each source folder.
        /// </summary>
        private const int NUM_TO_GET = 10;

        public IXm8State HelpXm8State;

        public string SupportPhoneNumber
        {
            // Looked up on every read; the state's CompanyType, cast to int, selects the help
            // settings that supply the phone number.
            get { return EnvironmentConfigReader.GetHelpSettingDoc((int)HelpXm8State.CompanyType).SupportPhone; }
        }
        public string DefaultEServiceCenterUrl
        {
            get;
            set;
        }
        public string DefaultOnlineTrainingCenterUrl
        {
            get;
            set;
        }
        public HelpLandingModel([NotNull] IXm8State xm8State)
        {
            HelpXm8State = xm8State;
            SetDefaultUrls();
        }

        private void SetDefaultUrls()
        {
            // Neither lookup is awaited, so this method returns at once and each property keeps
            // null until its callback runs.
            Urls.GetUrlAsync(UrlEnum.EService, UrlPrefixEnum.Full, HelpXm8State,
                url =>
                {
                    DefaultEServiceCenterUrl = url;
                });
            Urls.GetUrlAsync(UrlEnum.OnlineTrainingCenter, UrlPrefixEnum.Full, HelpXm8State,
                url =>
                {
                    DefaultOnlineTrainingCenterUrl = url;
                });
        }

        public async Task<string> SetLiveHelpUrl()
        {
            return await GetEServiceUrlAsync(EServicePages.Chat);
        }
        public async Task<bool> ExportLogsAsync(int counter = 0)
        {
            try
            {
                // Paths are joined by plain concatenation, so each piece carries its own trailing
                // backslash; CopyLogsAsync and the other helpers rely on outPath ending with one.
                string outputDir = Paths.SystemTempPath +  @"Jalterel_Logs\";

                string outPath = outputDir + @"temp\";
                // Purging first removes the zip and staging files of an earlier export, so the new
                // zip holds only this run's files; both folders are then recreated.
                await PurgeDirectoryAsync(outputDir);
                Directory.CreateDirectory(outputDir);
                Directory.CreateDirectory(outPath);

                bool copiedLogsSuccessfully = false;

                var logDirs = new List<string>
                             {
                                    "Jalterel Installer",
                                    "JalterelDesktop",
                                    "IXRERIO_QA"
                             };
                foreach (var logDir in logDirs)
                {
                   // The call sits before || so every folder is copied even once the flag is true;
                   // with the operands swapped, short-circuiting would skip the remaining folders.
                   copiedLogsSuccessfully = await this.CopyLogsAsync(Paths.SystemTempPath + logDir, outPath) || copiedLogsSuccessfully;
                }
               
                string local = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // The archive is copied before the live logs into the same flat folder; a live log
                // with an already copied name makes File.Copy throw, which CopyLogsAsync logs, so
                // the archived copy wins.
                copiedLogsSuccessfully = await this.CopyLogsAsync(local + @"\Gibraltar\Local Logs\Jalterel Desktop\Archive\", outPath) || copiedLogsSuccessfully;
                copiedLogsSuccessfully = await this.CopyLogsAsync(local + @"\Gibraltar\Local Logs\Jalterel Desktop\", outPath) || copiedLogsSuccessfully;

                // Both results are ignored, so a missing database or failed about file does not
                // stop the export.
                await CopyQueuesDBFromXm8Async(outPath);

                await LogAboutJalterelAsync(outPath);

                // Export still continues when no log folder existed; the zip then holds only
                // whatever the database copy and about file produced.
                if (!copiedLogsSuccessfully)
                {
                    Log.WriteLog("Failed to export logs");
                }

                var zipFile = new ZipFile(outputDir + "Jalterel_Logs.zip");

                DirectoryInfo di = new DirectoryInfo(outPath);
                // GetFiles lists top-level files only, which covers everything because every copy
                // above lands directly in outPath.
                FileInfo[] files = di.GetFiles();

                foreach (FileInfo file in files)
                {
                    zipFile.AddFile(file.FullName);
                }

                string savedFilePath;
                zipFile.Save(out savedFilePath);
                
                // Only the staging folder is removed; the zip stays in outputDir, which is handed
                // to Process.Start so it opens for the user.
                await PurgeDirectoryAsync(outPath);
                Process.Start(outputDir);
                return true;
            }
            catch (Exception exception)
            {
                // Each retry reruns the whole export from the purge; when a deeper attempt also
                // fails, every level logs its own exception on the way back and returns false.
                if(counter < NUM_TRIES_GET_LOGS)
                {
                    if (await ExportLogsAsync(++counter))
                    {
                        return true;
                    }
                }
                Log.LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// Clean up directory if exists
        /// </summary>
        /// <param name="path"></param>
        private async Task<bool> PurgeDirectoryAsync(string path)
        {
            // Depth-first: files are deleted, each subfolder is purged recursively, then the now
            // empty folder is deleted, since Directory.Delete without the recursive flag needs it
            // empty. Returns false when nothing existed.
            if (Directory.Exists(path))
            {
                var directoryInfo = new DirectoryInfo(path);
                foreach (FileInfo file in directoryInfo.GetFiles()) file.Delete();
                foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories()) await PurgeDirectoryAsync(subDirectory.FullName);
                Directory.Delete(path);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies the most recent log files from the directory specified in the directoryFrom param
        /// to the directory specified in the directoryTo param
        /// </summary>
        /// <param name="directoryFrom"></param>
        /// <param name="directoryTo"></param>
        /// <returns></returns>
        private async Task<bool> CopyLogsAsync(string directoryFrom, string directoryTo)
        {
            var localLogDir = new DirectoryInfo(directoryFrom);
            if (localLogDir.Exists)
            {
                // Ascending by last write time then reversed gives newest first; with 15 files,
                // the 10 most recently written are taken.
                var fileList = localLogDir.GetFiles().ToList().OrderBy(f => f.LastWriteTime).Reverse().Take(NUM_TO_GET);
                foreach (var file in fileList)
                {
                    try
                    {
                        // Path.Combine gets one already concatenated string, so directoryTo must
                        // end with a separator. Copy does not overwrite, so a duplicate name
                        // raises IOException, which is logged while the loop goes on; other
                        // exception types propagate to ExportLogsAsync and trigger its retry.
                        await Task.Run(() => File.Copy(file.FullName, Path.Combine(directoryTo + file.Name)));
                    }
                    catch (IOException exception)
                    {
                        Log.LogException(exception);
                    }
                }
                // True means only that the folder existed, not that any file was copied.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Not recursive, to avoid unintended copy of data
        /// </summary>
        /// <param name="directoryTo"></param>
        /// <returns></returns>
        private async Task<bool> CopyQueuesDBFromXm8Async(string directoryTo)
        {
            string inputDir = Paths.DataPath + @"ixrerio\data\";
            string fileName = "queues.sqlite";

            try
            {
                // FileMode.Open needs the file to exist, and this overload opens it without
                // sharing; a missing or locked file raises an IOException subclass, so the method
                // returns false.
                using (Stream source = File.Open(inputDir + fileName, FileMode.Open))
                {
                    using (Stream destination = File.Create(directoryTo + fileName))
                    {
                        await source.CopyToAsync(destination);
                        destination.Close();
                    }
                    source.Close();
                    return true;
                }
            }
            catch (IOException exception)
            {
                Log.LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// Creates a txt file with key info about the user's Jalterel app
        /// which is useful for the Help Center to use when helping customers
        /// during troubleshooting
        /// </summary>
        /// <param name="directoryTo"></param>
        /// <returns></returns>
        private async Task<bool> LogAboutJalterelAsync(string directoryTo)
        {
            try
            {
                var content = new List<string>();

                // Only the serial number output is used; the other two outputs are discarded.
                IniFileRecord.GetSerialNumber(HelpXm8State.CoreTables, out string serialNumber, out _, out _);

                content.Add(@"Keycode: " + IniFileRecord.GetCDKey(HelpXm8State.CoreTables));
                content.Add(@"Version: " + ProfileVersionData.GetNewFullVersionText(HelpXm8State, true));
                content.Add(@"Serial Number: " + serialNumber);
                // Uses the static helper below, so the text shows doubled ampersands and the
                // temporary marker just as the UI would.
                content.Add(@"XactNet Address: " + GetXactNetAddress(HelpXm8State));
                content.Add(@"Suite Data Path: " + Paths.DataPath);

                using (var writer = File.CreateText(directoryTo + "About_Jalterel.txt"))
                {
                    foreach (var line in content)
                    {
                        await writer.WriteLineAsync(line);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false, which ExportLogsAsync ignores.
                Log.LogException(e);
                return false;
            }
        }

        

        public async Task<string> SetAskAQuestionUrl()
        {
            return await GetEServiceUrlAsync(EServicePages.AskAQuestion);
        }
        public async Task<string> SetAnswerCenterUrl()
        {
            return await GetEServiceUrlAsync(EServicePages.AnswerCenter);
        }

        public async Task<string> SetSupportHistoryUrl()
        {
            return await GetEServiceUrlAsync(EServicePages.SupportHistory);
        }

        public async Task<string> SetOnlineTrainingCenterUrl()
        {
            return await GetOnlineTrainingCenterUrlAsync();
        }

        public async Task<string> GetOnlineTrainingCenterUrlAsync()
        {
            try
            {
                // Resolves the help API client and runs the call through Execute; any exception is
                // logged and null returned, so callers must handle null.
                var url = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetOnlineTrainingCenter());
                return url;
            }
            catch (Exception e)
            {
                Log.WriteLog(LogLevel.Error, $"URL retrieval failed.\n{e.Message}");
                return null;
            }
        }

        public async Task<string> GetEServiceUrlAsync(EServicePages pageToRedirect)
        {
            try
            {
                var url = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetEServiceCenter((int)pageToRedirect));
                return url;
            }
            catch (NetworkTaskException)
            {
                // Network task failures return null without logging; every other exception is
                // logged below before returning null.
                return null;
            }
            catch (Exception e)
            {
                Log.WriteLog(LogLevel.Error, $"URL retrieval failed.\n{e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Builds the user's XactNet address, marked as temporary when a usage key is present.
        /// </summary>
        public static string GetXactNetAddress(IXm8State xm8State)
        {
            string xactNetAddress = IniFileRecord.GetXactNetAddress(xm8State.CoreTables, out bool usageKeyPresent);
            string address = xm8State.UserCode + "@" + xactNetAddress;
            if (!String.IsNullOrEmpty(address))
            {
                // don't allow an ampersand as a single ampersand would be an accelerator
                string updatedAddress = address.Replace("&", "&&");
                if (usageKeyPresent)
                {
                    // For example, user code "ab" and address "x&y" with a usage key give
                    // "ab@x&&y" followed by the temporary resource text in parentheses.
                    updatedAddress += String.Format(" ({0})", Core.Data.Res.RS.TEMPORARY);
                }
                return updatedAddress;
            }
            return String.Empty;
        }
    }
}
