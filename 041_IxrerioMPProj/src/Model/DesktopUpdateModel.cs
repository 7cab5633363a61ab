namespace Ixrerio.MP.Proj.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    using Core.Data;
    using Core.Sys;
    
    using Shared.Interfaces;
    using Shared.Models;
    using Shared.Networking.Api;
    
    using Ixrerio.Data;
    using Ixrerio.Data.NetworkingModels;

    #endregion

    public class DesktopUpdateModel : BaseNetworkModel
    {
        private const int MaxDownloadAttempts = 3;
        private static Dictionary<string,int> _dictionaryOfDownloadAttempts = new Dictionary<string,int>();
        private static bool _downloading;

        public string LatestVersionJustDownloaded { get; set; }

        public string ReleaseNotesUrl { get; set; }

        public DownloadUpdateResult DownloadUpdateResult { get; set; } = new DownloadUpdateResult();

        public bool MandatoryUpdate { get; private set; }

        public DesktopUpdateModel(IPreferences preferences) : base(preferences)
        {
        }
        private void SetLatestVersionJustDownloaded(string versionToCheck)
        {
            LatestVersionJustDownloaded = VersionData.CompareVersionsAndRevisions(versionToCheck, ApplicationData.Version) != 0 ? versionToCheck : string.Empty;
            if (!string.IsNullOrEmpty(LatestVersionJustDownloaded))
            {
                int tgtMajor;
                int tgtMinor;
                int tgtRevision;
                int tgtBuild;


                // calculate manual rev number from the new version to download
                VersionData.SplitVersionAndRevisionAsInts(LatestVersionJustDownloaded, out tgtMajor, out tgtMinor, out tgtRevision, out tgtBuild);
                DownloadUpdateResult.VersionsDownloaded.Add(new VersionInformation() { BuildNumber = tgtRevision, TargetVersion = LatestVersionJustDownloaded });
            }

        }

        private bool HandleUpdate(VersionInformation info, out VersionInformation currVersion)
        {
            bool isUpdateSuccessful = false;
            currVersion = info;
            MandatoryUpdate |= info.Mandatory;

            var currVer = ApplicationData.Version;
            var targetVer = info.TargetVersion;

            if (string.IsNullOrEmpty(targetVer))
            {
                return false;
            }

            

            if (!_dictionaryOfDownloadAttempts.ContainsKey(targetVer))
            {
                _dictionaryOfDownloadAttempts.Add(targetVer,0);
            }
            

            while ((!isUpdateSuccessful && _dictionaryOfDownloadAttempts[targetVer] < MaxDownloadAttempts))
            {
                isUpdateSuccessful = DownloadUpdate(info);
                _dictionaryOfDownloadAttempts[targetVer]++;
            }
            
            if (isUpdateSuccessful && VersionData.CompareVersionsAndRevisions(currVer, info.TargetVersion) < 0)
                ReleaseNotesUrl = info.ReleaseNotesUrl;

            return isUpdateSuccessful;
        }

        private bool ShouldContinueDownloading(bool wasDownloaded, VersionInformation update, string latestMandatoryVersion)
        {
            if (update == null) // Download Check
                return false;
            bool exists = false;
            if (!wasDownloaded)
            {
                exists = File.Exists(GetLocalUrl(update));
            }

            return (exists || wasDownloaded) && (!update.Mandatory || update.TargetVersion != latestMandatoryVersion);
        }

        private void HandleUpdateResponses(List<VersionInformation> desktopUpdateResponse)
        {
            if (desktopUpdateResponse == null)
            {
                return;
            }
            bool wasDownloaded = false;
            VersionInformation update = null;

            try
            {
                var latestMandatoryVersion = GetLatestMandatoryVersion(desktopUpdateResponse);

                foreach (VersionInformation info in desktopUpdateResponse)
                {
                    wasDownloaded = HandleUpdate(info, out update);

                    UpdateDownloadUpdateResponse(update, wasDownloaded);
                    if (!ShouldContinueDownloading(wasDownloaded, info, latestMandatoryVersion))
                    {
                        if (wasDownloaded)
                        {
                            return;
                        }

                        desktopUpdateResponse
                            .Where(item => !DownloadUpdateResult.VersionsDownloaded.Contains(item))
                            .ForEach(item => UpdateDownloadUpdateResponse(item, false));
                        return;
                    }
                }
            }
            finally
            {
                UpdateDownloadUpdateResponse(update, wasDownloaded);
            }
        }

        private void UpdateDownloadUpdateResponse(VersionInformation info, bool wasDownloaded = true)
        {
            if ( info == null)
            {   
                return;
            }

            if (wasDownloaded)
            {
                if (!DownloadUpdateResult.VersionsDownloaded.Contains(info))
                {
                    DownloadUpdateResult.VersionsDownloaded.Add(info);
                }
            }
            else
            {
                string downloadURL = GetLocalUrl(info);
                bool fileExists = File.Exists(downloadURL);

                if (fileExists)
                {
                    if (!DownloadUpdateResult.VersionsDownloaded.Contains(info))
                    {
                        DownloadUpdateResult.VersionsDownloaded.Add(info);
                        ReleaseNotesUrl = info.ReleaseNotesUrl;
                    }
                }
                else
                {
                    if (!DownloadUpdateResult.FailedDownloads.Contains(info))
                    {
                        DownloadUpdateResult.FailedDownloads.Add(info);
                    }
                }

            }
        }

        public string GetLocalUrl(VersionInformation info)
        {
            if (info.FileName != null)
            {
                var items = info.FileName.Split('/');
                return XWApplications.UpdateFileDirectory + items[items.Length - 1];
            }
            return null;
        }


        public static void Reset()
        {
            _dictionaryOfDownloadAttempts = new Dictionary<string, int>();
        }
        public async Task<DownloadUpdateResult>  DownloadUpdateAsync(List<VersionInformation> versionInfo, bool returnIfAlreadyDownloading = false)
        {
            if (_downloading && returnIfAlreadyDownloading)
                return DownloadUpdateResult;
                
            while (_downloading)
            {
                await Task.Delay(500);
            }
            _downloading = true;
            try
            {
                SetLatestVersionJustDownloaded( await CleanOutUpDateFolderAndGetVersionToCheckAsync());
                HandleUpdateResponses(versionInfo);

            }
            catch (Exception ex)
            {
                Log.WriteLog(LogLevel.Error, string.Format("Downloading and saving desktop update failed.\n {0}", ex.Message));
            }
            finally
            {
                _downloading = false;
            }

            return DownloadUpdateResult;
        }

        public async Task<List<VersionInformation>> GetAvailableVersions()
        {
            try
            {
                return await NetworkApi.Resolve<IUpdateApi>()
                    .Execute(api => api.GetVersionInformation(ApplicationData.Version,
                        Global.Model.DeviceSettings.Instance.InstanceId));
            }
            catch (Exception ex)
            {
                Log.WriteLog(LogLevel.Error, string.Format("Checking for available versions failed.\n{0}", ex.Message));
            }

            return null;
        }

        protected virtual bool DownloadUpdate(VersionInformation info)
        {
            var url = info.FileName;
            var localUrl = GetLocalUrl(info);
            if (File.Exists(localUrl))
            {
                return true;
            }

            Uri parsedUri;
            var fileDownloadedMaybeCorrupt = false;

            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out parsedUri))
            {
                using (var webClient = (HttpUtils.CreateWebClient() as SysWebClient))
                {
                    if (webClient != null)
                    {
                        try
                        {
                            if (!Directory.Exists(Paths.UpdatePath))
                            {
                                Directory.CreateDirectory(Paths.UpdatePath);
                            }

                            webClient.DownloadFile(url, localUrl);
                            string errorMessage;
                            bool success = XWApplications.Unzip(localUrl, XWApplications.UpdateFileDirectory, out errorMessage);
                            if (!success)
                            {
                                Log.WriteLog(LogLevel.Error,
                                    string.Format("Unzip Failed on {0}.\n{1}", url, errorMessage));
                                SysFile.SafeDeleteFile(localUrl);
                                fileDownloadedMaybeCorrupt = true;
                            }
                            return success;
                        }
                        catch (WebException wex)
                        {
                            if (!Core.Sys.WebProxyExt.HandlePossibleProxyAuthenticationRequiredException(wex))
                            {
                                throw;
                            }
                        }
                        catch (Exception)
                        {
                            Log.WriteLog(LogLevel.Error, string.Format("Download or unzip failed on {0}.\n", url));
                            if (!fileDownloadedMaybeCorrupt)
                                SysFile.SafeDeleteFile(localUrl);
                        }
                    }
                }
            }

            return false;
        }

        private Task<string> CleanOutUpDateFolderAndGetVersionToCheckAsync()
        {
            return Task.Run(() =>
            {
                var versionToCheck = ApplicationData.Version;
#if false // No version of XWApplications holds CleanOutUpdateFolder, and the update-file name format it reads versions from appears nowhere in this tree.
                XWApplications.CleanOutUpdateFolder(ref versionToCheck);
#endif
                return versionToCheck;
            });
        }

        private static string GetLatestMandatoryVersion(IEnumerable<VersionInformation> updates)
        {
            var retVal = ApplicationData.Version;
            if (updates == null)
            {
                return retVal;
            }

            foreach (var info in updates)
            {
                if (info.Mandatory && VersionData.CompareVersionsAndRevisions(retVal, info.TargetVersion) < 0)
                {
                    retVal = info.TargetVersion;
                }
            }

            return retVal;
        }
    }

    public class DownloadUpdateResult
    {
        public List<VersionInformation> VersionsDownloaded { get; } = new List<VersionInformation>();

        public List<VersionInformation> FailedDownloads { get; } = new List<VersionInformation>();

        public bool DownloadedSomething
        {
            get { return VersionsDownloaded.Count > 0; }
        }

        public bool HasFailedDownloads
        {
            get { return FailedDownloads.Count > 0; }
        }

        public override string ToString()
        {
            string printableString = "Versions Downloaded: \n";

            foreach (VersionInformation info in VersionsDownloaded)
            {
                printableString += GetVersionString(info);
            }

            printableString += "Failed Downloads: \n";

            foreach (VersionInformation info in FailedDownloads)
            {
                printableString += GetVersionString(info);
            }

            return printableString;
        }

        private static string GetVersionString(VersionInformation info)
        {
            return String.Format("Current Version: {0} ", info.CurrentVersion) +
            String.Format("Target Version: {0} ", info.TargetVersion) +
            String.Format("FileName: {0} ", info.FileName)+
            String.Format("Build Number: {0} ", info.BuildNumber) +
            String.Format("Created: {0} ", info.Created) +
            String.Format("Updated: {0} ", info.Updated) +
            String.Format("Mandatory: {0} ", info.Mandatory) +
            String.Format("Release Notes URL: {0} \n", info.ReleaseNotesUrl);
        }
    }
}
