/*
 * Runs profile data sync. Each public entry point picks a list of profile codes and situation
 * types, and ProcessProfile then handles every profile in turn: it checks the login state, runs a
 * ProfileSyncTask and clears the loaded profile data. A static flag guarded by a lock keeps the
 * entry points from running together across all instances, so a call made while another runs
 * throws. For runs over several profiles, each profile's progress is rescaled into one overall
 * fraction, and the first failing profile stops the run. Separate methods fetch the user record
 * and the instance data, and map failure results to display messages.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Res;
using Shared.Util;
using Shared.Xm8Operations;
using Ixrerio.Data.NetworkingModels;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Shared.SyncQueue.Interfaces;

#endregion

namespace Shared.SyncData
{
    public class SyncDataModel : BaseNetworkModel
    {
        /// <summary>
        /// Static, so the in-progress state is shared by every SyncDataModel instance.
        /// </summary>
        private static readonly object _inProgressLock = new object();
        private static bool _syncInProgress;

        private readonly IXm8SyncTableOperations _syncTableOperations;
        private readonly SyncDataDB _syncDB;
        private readonly ISyncDataFile _syncFile;

        /// <summary>
        /// Set by the multi-profile entry points and read by both progress reporters, which send
        /// nothing when it is null.
        /// </summary>
        private IProgress<SyncDataProgressReport> _progress;

        /// <summary>
        /// The number of profiles finished in the current list run, used in the floating-point
        /// progress arithmetic.
        /// </summary>
        private float _completedProfileCount;
        /// <summary>
        /// Lets the progress callback drop reports for any profile other than the one now running.
        /// </summary>
        private string _currentlySyncingProfileCode;
        private List<string> _profilesToSync;
        private readonly IEnumerable<IDomainProfileSync> _domainProfileSyncs;

        #region STATIC PROPERTIES

        public static bool IsSyncDataInProgress
        {
            get
            {
                // Reads and writes both go through the lock, so every thread sees the latest
                // value.
                lock (_inProgressLock)
                {
                    return _syncInProgress;
                }
            }
            private set
            {
                lock (_inProgressLock)
                {
                    _syncInProgress = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Cleared after a successful SyncAllProfilesAsync, and after any
        /// SyncUserProfilelessDataAsync run that returns without throwing, whatever its result.
        /// </summary>
        public static bool ShouldSyncProfileLessData { get; set; }

        /// <summary>
        /// TotalProgress reaches 1 when a run completes. A failure report sets only ProfileCode and
        /// Result, so its progress fields stay at zero.
        /// </summary>
        public struct SyncDataProgressReport
        {
            public string ProfileCode;
            public float TotalProgress;
            public float ProfileProgress;
            public ProfileSyncTask.ProfileSyncResult Result;
        }

        #region CONSTRUCTION

        /// <summary>
        /// Resolves the sync file from the IoC container, and the next overload resolves the domain
        /// profile syncs the same way.
        /// </summary>
        public SyncDataModel(IXm8SyncTableOperations tableOperations, IPreferences preferences) :
            this(tableOperations, preferences, IoCContainer.Instance.Resolve<ISyncDataFile>())
        {
        }

        public SyncDataModel(IXm8SyncTableOperations tableOperations, IPreferences preferences, ISyncDataFile syncFile) :
            this(tableOperations, preferences, syncFile, IoCContainer.Instance.Resolve<IEnumerable<IDomainProfileSync>>())
        {

        }

        public SyncDataModel(IXm8SyncTableOperations tableOperations, IPreferences preferences, ISyncDataFile syncFile, IEnumerable<IDomainProfileSync> domainProfileSyncs) : base(preferences)
        {
            _syncTableOperations = tableOperations;
            _syncFile = syncFile;
            // The SyncDataDB wraps the same table operations object, so saving the user record
            // goes through the same instance as profile syncing.
            _syncDB = new SyncDataDB(_syncTableOperations);
            _domainProfileSyncs = domainProfileSyncs;
        }

        public async Task<ProfileSyncTask.ProfileSyncResult> SyncAllProfilesAsync(IProgress<SyncDataProgressReport> progress)
        {
            // A call made while any sync runs throws at once, and no state is changed.
            if (IsSyncDataInProgress)
            {
                throw new InvalidOperationException(RS.SYNC_DATA_IN_PROGRESS);
            }

            _progress = progress;
            _profilesToSync = _preferences.SyncedProfileCodes.ToList();
            // "--" is put first, so the profile-less data syncs before any named profile. It is
            // never marked as synced.
            _profilesToSync.Insert(0, "--");

            // All four situations are requested for every profile in the list, including the
            // profile-less one.
            var situationList = new List<CloudSyncData.SituationTypes>
            {
                CloudSyncData.SituationTypes.DefaultSilent, CloudSyncData.SituationTypes.Code, CloudSyncData.SituationTypes.Desktop, CloudSyncData.SituationTypes.DesktopCode
            };
            var result = await ProcessListOfProfiles(situationList);

            if (result == ProfileSyncTask.ProfileSyncResult.Success)
            {
                // The culture reset and clearing the profile-less flag happen only when every
                // profile succeeded.
                GlobalXm8StateWrapper.Xm8State?.Translator?.ResetCulture(null);
                ShouldSyncProfileLessData = false;
            }

            return result;
        }

        public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfilesAsync(IProgress<SyncDataProgressReport> progress, string[] profileCodes, List<CloudSyncData.SituationTypes> situations)
        {
            if (IsSyncDataInProgress)
            {
                throw new InvalidOperationException(RS.SYNC_DATA_IN_PROGRESS);
            }

            _progress = progress;
            // A null profileCodes falls back to the synced codes in preferences. Unlike
            // SyncAllProfilesAsync, no "--" entry is added, and the active profile is cleared
            // first.
            _profilesToSync = (profileCodes ?? _preferences.SyncedProfileCodes).ToList();
            _syncTableOperations.ChangeProfile(null);

            return await ProcessListOfProfiles(situations);
        }

        private async Task<ProfileSyncTask.ProfileSyncResult> ProcessListOfProfiles(List<CloudSyncData.SituationTypes> situations)
        {
            try
            {
                // Set inside the try, so the finally clears it whichever way the run ends.
                IsSyncDataInProgress = true;

                _completedProfileCount = 0;

                var syncedProfileHelper = new ProfileHelper(_preferences, GlobalXm8StateWrapper.Xm8State);

                foreach (var profileCode in _profilesToSync)
                {
                    _currentlySyncingProfileCode = profileCode;
                    // A new Progress is made for each profile. Progress<T> posts its callbacks
                    // through the captured synchronization context, so a report can arrive after
                    // the next profile has started, and the code check in
                    // DownloadMultipleProfilesProgress drops such stale reports.
                    var result = await ProcessProfile(profileCode, new Progress<ProfileSyncTask.ProfileSyncTaskProgress>(DownloadMultipleProfilesProgress), situations);

                    // The first failing profile ends the run: a failure report is sent and later
                    // profiles are not tried, while the profiles already done stay marked as
                    // synced.
                    if (result != ProfileSyncTask.ProfileSyncResult.Success)
                    {
                        var progressReport = new SyncDataProgressReport
                        {
                            ProfileCode = profileCode,
                            Result = result
                        };
                        _progress?.Report(progressReport);
                        return result;
                    }
                    else
                    {
                        if (profileCode != "--")
                        {
                            syncedProfileHelper.SetProfileAsSynced(profileCode);
                        }
                    }

                    _completedProfileCount++;
                }

                ReportCompletedProgress();
                return ProfileSyncTask.ProfileSyncResult.Success;
            }
            catch (InvalidOperationException ioe)
            {
                Console.WriteLine(ioe);
                if (ioe.Message == RS.CANT_SYNC_DATA_NOT_LOGGED_IN)
                {
                    return ProfileSyncTask.ProfileSyncResult.InvalidCredential;
                }

                return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
            }
            finally
            {
                IsSyncDataInProgress = false;
            }
        }

        /// <summary>
        /// Sent once, after every profile has succeeded. ProfileCode is the last code processed.
        /// </summary>
        private void ReportCompletedProgress()
        {
            if (_progress == null)
            {
                return;
            }

            var progressReport = new SyncDataProgressReport
            {
                ProfileCode = _currentlySyncingProfileCode,
                TotalProgress = 1f
            };

            _progress.Report(progressReport);
        }

        private void DownloadMultipleProfilesProgress(ProfileSyncTask.ProfileSyncTaskProgress profileProgress)
        {
            if (_progress == null || profileProgress.ProfileCode != _currentlySyncingProfileCode)
            {
                return;
            }

            // Each profile gets an equal share of the total. For example, with 4 codes, 1
            // completed and the current one at 0.5, the total is 0.25 * 1 + 0.25 * 0.5 = 0.375.
            var totalPercentPerProfile = 1f / _profilesToSync.Count;
            var totalPercentageComplete = totalPercentPerProfile * _completedProfileCount;

            var progressReport = new SyncDataProgressReport
            {
                ProfileCode = profileProgress.ProfileCode,
                ProfileProgress = profileProgress.Progress,
                TotalProgress = totalPercentageComplete + (totalPercentPerProfile * profileProgress.Progress)
            };

            _progress.Report(progressReport);
        }

        /// <summary>
        /// The default situation is the enum's zero value, and a Progress with no handler discards
        /// its reports.
        /// </summary>
        public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, CloudSyncData.SituationTypes situation = default(CloudSyncData.SituationTypes))
        {
            return await SyncProfileAsync(profileCode, new Progress<ProfileSyncTask.ProfileSyncTaskProgress>(), new List<CloudSyncData.SituationTypes>() { situation });
        }

        public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, List<CloudSyncData.SituationTypes> situations)
        {
            return await SyncProfileAsync(profileCode, new Progress<ProfileSyncTask.ProfileSyncTaskProgress>(), situations);
        }

        public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, IProgress<ProfileSyncTask.ProfileSyncTaskProgress> progress, CloudSyncData.SituationTypes situation = default(CloudSyncData.SituationTypes))
        {            
            return await SyncProfileAsync(profileCode, progress, new List<CloudSyncData.SituationTypes>() { situation });
        }

        /// <summary>
        /// Unlike the list run, this path catches every exception, validation failures included,
        /// and returns UnableToComplete, so a not-logged-in state never yields InvalidCredential
        /// here.
        /// </summary>
        public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, IProgress<ProfileSyncTask.ProfileSyncTaskProgress> progress, List<CloudSyncData.SituationTypes> situations)
        {
            if (IsSyncDataInProgress)
            {
                throw new InvalidOperationException(RS.SYNC_DATA_IN_PROGRESS);
            }

            try
            {
                IsSyncDataInProgress = true;
                // Logged before the sync runs, so it is recorded even when the sync then fails.
                ProjectLogger.ProfileSynced(profileCode);
                return await ProcessProfile(profileCode, progress, situations);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
            }
            finally
            {
                IsSyncDataInProgress = false;
            }
        }

        private async Task<ProfileSyncTask.ProfileSyncResult> ProcessProfile(string profileCode, IProgress<ProfileSyncTask.ProfileSyncTaskProgress> progress, List<CloudSyncData.SituationTypes> situationTypes)
        {
            // Validation runs before the task is built, so an empty code, a missing login, a bad
            // instance, a missing culture or a missing install id throws before any download.
            ValidateParameters(profileCode);
            ValidateRequiredState();

            var profileTask = new ProfileSyncTask(_syncFile, _syncTableOperations, _preferences, _domainProfileSyncs);
            profileTask.ProfileCode = profileCode;
            profileTask.DeviceId = _preferences.InstallId;
            profileTask.InstanceId = _preferences.InstanceId.ToString();

            var result = await profileTask.SyncAsync(progress, situationTypes);
            // Dispose and ClearUserProfileData run only when SyncAsync returns. An exception from
            // SyncAsync passes up without reaching them.
            profileTask.Dispose();
            _syncTableOperations.ClearUserProfileData();
            return result;
        }

        private static void ValidateParameters(string profileCode)
        {
            if (string.IsNullOrEmpty(profileCode))
            {
                throw new ArgumentException("Cannot be null or empty", "profileCode");
            }
        }

        private void ValidateRequiredState()
        {
            // The checks run in order, so a null cookie or a logged-out state is reported ahead of
            // instance, culture or install id problems.
            if (_preferences.AuthCookie == null || !_preferences.IsLoggedIn)
            {
                throw new InvalidOperationException(RS.CANT_SYNC_DATA_NOT_LOGGED_IN);
            }

            // Instance ids of zero or below are rejected.
            if (_preferences.InstanceId <= 0)
            {
                throw new InvalidOperationException(RS.INSTANCES_INVALID_ERROR);
            }

            // An empty culture reuses the not-logged-in message, so the list run turns it into
            // InvalidCredential.
            if (string.IsNullOrEmpty(Cultures.Current))
            {
                throw new InvalidOperationException(RS.CANT_SYNC_DATA_NOT_LOGGED_IN);
            }

            if (string.IsNullOrEmpty(_preferences.InstallId))
            {
                throw new InvalidOperationException(RS.INSTALL_ID_NOT_FOUND);
            }
        }

        #endregion

        /// <summary>
        /// The API call is outside the try, so a network failure reaches the caller. Only a failure
        /// while saving is logged and turned into false. The save's own boolean is not checked, so
        /// a null UserRecord still gives true.
        /// </summary>
        public async Task<bool> SyncUserRecord(string profileCode = null)
        {
            var response = await NetworkApi.Resolve<ISyncApi>().Execute((api) => api.GetUserRecord());
            try
            {
                _syncDB.SaveUserRecord(response.UserRecord, _preferences, profileCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Log.WriteLog(LogLevel.Warning, "An error occured with trying to sync the user's record.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only IsPayPerEstimate is copied from the instance data into preferences. Any exception,
        /// including one from the network call, gives false.
        /// </summary>
        public async Task<bool> SyncInstanceData()
        {
            var api = NetworkApi.Resolve<ISyncApi>();
            try
            {
                var data = await api.Execute((sync) => sync.GetInstanceData(_preferences.InstanceId.ToString()));
                _preferences.IsPayPerEstimate = data.IsPayPerEstimate;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Syncs only the profile-less "--" data, for the Silent and DesktopSilent situations.
        /// Every exception, validation failures included, becomes UnableToComplete.
        /// </summary>
        public async Task<ProfileSyncTask.ProfileSyncResult> SyncUserProfilelessDataAsync(IProgress<ProfileSyncTask.ProfileSyncTaskProgress> progress)
        {
            if (IsSyncDataInProgress)
            {
                throw new InvalidOperationException(RS.SYNC_DATA_IN_PROGRESS);
            }

            try
            {
                IsSyncDataInProgress = true;

                var situationList = new List<CloudSyncData.SituationTypes>
                {
                    CloudSyncData.SituationTypes.Silent, CloudSyncData.SituationTypes.DesktopSilent
                };
                var result = await ProcessProfile("--", progress, situationList);

                if (result == ProfileSyncTask.ProfileSyncResult.Success)
                {
                    GlobalXm8StateWrapper.Xm8State?.Translator?.ResetCulture(null);
                }
                // Cleared whatever the result, whereas the culture is reset only on success.
                ShouldSyncProfileLessData = false;

                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
            }
            finally
            {
                IsSyncDataInProgress = false;
            }
        }

        /// <summary>
        /// Results not listed here, Success among them, map to an empty string.
        /// </summary>
        public static string GetMessageForFailureResult(ProfileSyncTask.ProfileSyncResult result)
        {
            string message = string.Empty;

            switch (result)
            {
                case ProfileSyncTask.ProfileSyncResult.NetworkTimeout:
                case ProfileSyncTask.ProfileSyncResult.NoInternet:
                case ProfileSyncTask.ProfileSyncResult.NoInternetFailedBeforeImport:
                    message = RS.PROFILE_SYNC_ERROR_CONNECTION;
                    break;
                case ProfileSyncTask.ProfileSyncResult.UnableToComplete:
                case ProfileSyncTask.ProfileSyncResult.DatabaseError:
                    message = RS.PROFILE_SYNC_ERROR;
                    break;
                case ProfileSyncTask.ProfileSyncResult.InvalidCredential:
                    message = RS.SERVER_COMMUNICATION_ERROR_LOGGED_OUT;
                    break;
            }

            return message;
        }
    }
}
