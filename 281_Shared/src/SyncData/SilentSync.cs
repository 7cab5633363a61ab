/*
 * Fetches silent cloud sync listings and tables from the sync API, sending a decrypted secret read
 * from a FirstTimeIni that is loaded lazily from the software core path. The constructor works out
 * ShouldSilentSyncWithSecret from the application's Silent and Sync flags and from whether the
 * secret is non-blank, and it caches the version and platform sent with each request.
 * DownloadCloudSyncDataListWithSecretAsync filters out some situation types, then turns each
 * returned SilentCloudSync into a CloudSyncObject. DownloadCloudSyncTableWithSecret takes such an
 * object back and sends its table name, type, ticks and situation to request that one table.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;

using Core.Data;
using Core.Sys;

using Shared.Managers;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncData
{
    public class SilentSync
    {
        private string _version;
        private string _platform;
        private Core.Sys.FirstTimeIni _firstTimeIni; // Core.Sys's, which holds the secret (FirstTimeIni alone names Core.Data's)

        /// <summary>
        /// The file is loaded only on the first access. If Load fails, the warning is logged but
        /// the instance is still cached and returned, so later reads do not try to load it again.
        /// </summary>
        private Core.Sys.FirstTimeIni FirstTimeIni
        {
            get
            {
                if (_firstTimeIni == null)
                {
                    _firstTimeIni = new Core.Sys.FirstTimeIni();
                    if (!_firstTimeIni.Load(Paths.SoftwareCorePath, out string message))
                    {
                        Log.WriteLog(LogLevel.Warning, $"Error occurred while loading FirstTimeIni: {message}");
                    }
                }

                return _firstTimeIni;
            }
        }
        public bool ShouldSilentSyncWithSecret { get; private set; }

        public SilentSync() => Initialize();

        private void Initialize()
        {
            // Because && short-circuits, FirstTimeIni is read, and so loaded, only when both
            // Silent and Sync are true.
            ShouldSilentSyncWithSecret = ApplicationData.Silent
                                        && ApplicationData.Sync
                                        && !string.IsNullOrWhiteSpace(FirstTimeIni.Secret);
            _version = ApplicationData.Version;
            _platform = "Mobile"; // what the mobile parts' ApplicationData.GetJalterelPlatform answered (its Platform.Mobile's name)
        }

        /// <summary>
        /// Rejects Desktop, Silent, DesktopCode and DesktopSilent. Every other situation type, such
        /// as DefaultSilent or Code, is allowed.
        /// </summary>
        private bool IsAllowedToSilentSync(CloudSyncData.SituationTypes situationType)
        {
            if (situationType == CloudSyncData.SituationTypes.Desktop
                || situationType == CloudSyncData.SituationTypes.Silent
                || situationType == CloudSyncData.SituationTypes.DesktopCode
                || situationType == CloudSyncData.SituationTypes.DesktopSilent
            )
            {
                return false;
            }

            return true;
        }

        private List<CloudSyncObject> ConvertToSyncObjects(List<SilentCloudSync> list)
        {
            var result = new List<CloudSyncObject>();

            foreach (var silentCloudSyncItem in list)
            {
                result.Add(new CloudSyncObject(silentCloudSyncItem.TableName, silentCloudSyncItem.DataTypeName, silentCloudSyncItem.LastModifiedTicks, silentCloudSyncItem.SyncSituation, ""));
            }

            return result;
        }

        public async Task<List<CloudSyncObject>> DownloadCloudSyncDataListWithSecretAsync(CloudSyncData.SituationTypes situationType, string profileCode)
        {
            if (!IsAllowedToSilentSync(situationType))
            {
                // A rejected situation gives an empty list, and no network call is made.
                return new List<CloudSyncObject>();
            }

            var silentSyncList = await NetworkApi.Resolve<ISyncApi>()
                .Execute((api) => api.GetCloudSilentSyncData(situationType.ToString(), profileCode, _platform, _version, Core.Sys.FirstTimeIni.Decrypt(FirstTimeIni.Secret)));

            return ConvertToSyncObjects(silentSyncList);
        }

        public Task<byte[]> DownloadCloudSyncTableWithSecret(CloudSyncObject cloudSyncObj, string profileCode, IProgress<float> progress)
        {
            // SyncSituation is cast back to the enum, so the table request carries the situation
            // name in the same form as the listing request, and LastModifiedTicks is sent as its
            // decimal string.
            var situationType = (CloudSyncData.SituationTypes)cloudSyncObj.SyncSituation;

            return NetworkApi.Resolve<ISyncApi>()
                .Execute((api) => api.GetCloudSilentSyncTable(cloudSyncObj.TableName, cloudSyncObj.DataTypeName, cloudSyncObj.LastModifiedTicks.ToString(), situationType.ToString(), profileCode, _platform, _version, Core.Sys.FirstTimeIni.Decrypt(FirstTimeIni.Secret)), progress);
        }
    }
}
