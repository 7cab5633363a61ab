/*
 * Syncs a list of profiles with the cloud, running each profile through four situations in a fixed
 * order (Claim, Photos, SketchPref, Pricelist) and stopping at the first result that is not
 * Success. SyncProfilesAsync first processes the desktop CRUD queue, then calls SyncProfileAsync
 * for each profile, which calls SyncSituationAsync for each situation. SuccessfulProfiles,
 * LastProfile and LastSituation record how far a run got. A StopProcessMessage sets a flag that is
 * checked before each situation, so a stop takes effect between situations rather than during one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Core.MP;
using Core.Sys;
using Core.Sys.NoRes;
using Shared;
using Shared.IoC;
using Shared.Messages;
using Shared.SyncData;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Queue;
using static Ixrerio.Data.NetworkingModels.CloudSyncData;
using static Shared.SyncData.ProfileSyncTask;

namespace Ixrerio.MP.Proj.Model
{
    public class ProfileSyncHelper
    {
        /// <summary>
        /// Builds a DesktopSyncDataFile for the device's user code and passes it to the main
        /// constructor.
        /// </summary>
        public ProfileSyncHelper([NotNull] IXm8State xm8State, [CanBeNull]Progress<float> progress) : this(xm8State, progress, new DesktopSyncDataFile(xm8State, DeviceSettings.Instance.UserCode))
        {
        }
        
        public List<string> SuccessfulProfiles { get; set; } =  new List<string>();
        /// <summary>
        /// Guards the write to _stopProcess made by the message handler.
        /// </summary>
        private object _lock = new object();
        
        public ProfileSyncHelper([NotNull] IXm8State xm8State, [CanBeNull] Progress<float> progress, [NotNull] ISyncDataFile syncFile)
        {
            Xm8State = xm8State;
            Progress = progress;
            SyncDataFile = syncFile;
            var messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            // From here on, any StopProcessMessage published on the hub sets the stop flag.
            _stopProcessToken = messenger.Subscribe<StopProcessMessage>(StopProcess);
            Reset();
        }

        public void Reset()
        {
            SuccessfulProfiles.Clear();
            LastProfile = string.Empty;
            LastSituation = default(SituationTypes);
            // Clearing the flag means a stop that arrived before a run is forgotten when the next
            // run starts.
            _stopProcess = false;
        }

        public async Task<ProfileSyncResult> SyncProfilesAsync(List<string> profiles,
            Action<string> preProfile,
            Action postProfile,
            Action<ProfileSyncResult> postSituation)
        {
            Reset();

            // Pending queued changes are processed before any profile is synced.
            await DesktopCrudSyncQueue.ProcessQueueAsync();
            // An empty list counts as Success; otherwise the first profile's result overwrites
            // this value. For example, with profiles A and B where B fails at Photos,
            // SuccessfulProfiles ends as [A] and B's Photos result is returned.
            var result = profiles.Count == 0 ? ProfileSyncResult.Success : ProfileSyncResult.UnableToComplete;

            foreach (var profile in profiles)
            {
                result = await SyncProfileAsync(profile, preProfile, postProfile, postSituation);
                if (result != ProfileSyncResult.Success)
						break;
                SuccessfulProfiles.Add(profile);                
            }
            return result;
        }

        public async Task<ProfileSyncResult> SyncProfileAsync(string profile, 
            Action<string> preProfile,
            Action postProfile,
            Action<ProfileSyncResult> postSituation)
        {
            preProfile?.Invoke(profile);

            var situations = new List<SituationTypes>
                {SituationTypes.Claim, SituationTypes.Photos, SituationTypes.SketchPref, SituationTypes.Pricelist};
            foreach (var situation in situations)
            {
                // The flag is read without the lock and is checked only between situations.
                if (_stopProcess) return ProfileSyncResult.UnableToComplete;

                var result = await SyncSituationAsync(profile, situation, postSituation);
                if (result != ProfileSyncResult.Success) return result;
                // Set only after a situation succeeds, so it names the last completed situation;
                // it is not cleared when the next profile starts.
                LastSituation = situation;
            }
            // Reached only when all four situations succeeded.
            LastProfile = profile;

            postProfile?.Invoke();
            return ProfileSyncResult.Success;
        }

        public async Task<ProfileSyncResult> SyncSituationAsync(string profile, SituationTypes situation, 
            Action<ProfileSyncResult> postSituation)
        {
            // A new SyncDataModel is created for each situation. Its progress values are forwarded
            // as floats to Progress; the cast is needed because Progress<T> implements
            // IProgress<T> explicitly.
            var result = await new SyncDataModel(new DesktopSyncTableOperations(Xm8State), 
            DeviceSettings.Instance, SyncDataFile).SyncProfileAsync(profile, new Progress<ProfileSyncTaskProgress>(p => (Progress as IProgress<float>)?.Report(p.Progress)), situation);
            // postSituation receives every result, failures included.
            postSituation?.Invoke(result);
            return result;
        }

        private void StopProcess(StopProcessMessage message)
        {
            lock (_lock)
            {
                _stopProcess = true;
            }
        }

        public string LastProfile { get; set; }
        public SituationTypes LastSituation { get; set; }

        public Progress<float> Progress { get; set; }
        public ISyncDataFile SyncDataFile { get; set; }
        public IXm8State Xm8State { get; set; }

        private readonly TinyMessenger.TinyMessageSubscriptionToken _stopProcessToken;
        private bool _stopProcess;
    }
}
