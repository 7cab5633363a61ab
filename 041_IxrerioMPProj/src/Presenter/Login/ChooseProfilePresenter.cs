/*
 * Lets the user pick profiles during login. BuildProfileListAsync makes one item per valid profile
 * code from ProfileHelper, sorted by translated name, and UpdateProfileListAsync loads them,
 * calling success when at least one exists or awaiting failure when none do. Selection lives on
 * each item's IsSelected flag, so CanSyncProfiles and SelectedProfileCodes are recomputed from the
 * list on every read. SyncProfilesCommand starts SelectProfileAsync on a background task whose
 * token Close cancels; it passes LocalLogin to the startGlobalSync callback only when something is
 * selected and no sync is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Util;
using Ixrerio.MP.Global.Model;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.Login
{
    public class ChooseProfilePresenter : LoginSubPresenter
    {
        private bool _isSyncingProfiles;
        private ObservableCollection<ProfileCollectionItem> _profileList;
        /// <summary>
        /// Receives LocalLogin when the user confirms a non-empty profile selection.
        /// </summary>
        private readonly Func<bool, Task> _startGlobalSync;

        private readonly CancellationTokenSource _selectProfileToken = new CancellationTokenSource();

        #region Properties
        public bool CanSyncProfiles => HasSelectedProfile && !IsSyncingProfileData;

        /// <summary>
        /// Scans the list on each read; it is not cached.
        /// </summary>
        public bool HasSelectedProfile => ProfileList.Any(item => item.IsSelected);

        public bool IsSyncingProfileData
        {
            get { return _isSyncingProfiles; }
            set
            {
                // Also notifies CanSyncProfiles, which depends on this flag.
                _isSyncingProfiles = value;
                OnChange(() => IsSyncingProfileData);
                OnChange(() => CanSyncProfiles);
            }
        }

        public ObservableCollection<ProfileCollectionItem> ProfileList
        {
            get { return _profileList ?? (_profileList = new ObservableCollection<ProfileCollectionItem>()); }
            set
            {
                _profileList = value;
                OnChange(() => ProfileList);
            }
        }

        public List<string> SelectedProfileCodes => ProfileList.Where(profile => profile.IsSelected).Select(profile => profile.Code).ToList();

        public ICommand ShowDontSeeProfileCommand { get; set; }
        public ICommand SyncProfilesCommand { get; set; }

        #endregion Properties

        public ChooseProfilePresenter(Func<bool, Task> startGlobalSync)
        {
            ShowDontSeeProfileCommand = new RelayCommand(() => LoginPresenter.ChangeState(LoginViewState.DontSeeProfile));
            SyncProfilesCommand = new RelayCommand(SyncProfiles);
            _startGlobalSync = startGlobalSync;
        }

        internal void Close()
        {
            _selectProfileToken?.Cancel();
        }

        internal async Task BuildProfileListAsync(Action success, Func<Task> failure)
        {
            var profileHelper = new ProfileHelper(DeviceSettings, Xm8State);

            var newProfileList = profileHelper.ValidProfileCodes.Select(profileCode => new ProfileCollectionItem(profileCode, profileHelper.GetTranslatedProfileName(profileCode), profileHelper.HasProfileBeenSynced(profileCode), true)).OrderBy(profileListItem => profileListItem.Name).ToList();

            await UpdateProfileListAsync(newProfileList, success, failure);
        }

        /// <summary>
        /// Item checkboxes change IsSelected without notifying this presenter, so the view calls
        /// this to refresh CanSyncProfiles.
        /// </summary>
        public void ProfileSelectionChanged() => OnChange(() => CanSyncProfiles);

        public async Task SelectProfileAsync()
        {
            if (IsSyncingProfileData)
            {
                return;
            }

            // An empty selection does nothing, so the callback never gets called without profiles.
            if (SelectedProfileCodes.Count == 0)
            {
                return;
            }

            await _startGlobalSync.Invoke(LocalLogin);
        }

        private void SyncProfiles()
        {
            Task.Factory.StartNew(async () => await SelectProfileAsync(), _selectProfileToken.Token);
        }

        public async Task UpdateProfileListAsync(List<ProfileCollectionItem> profiles, Action success, Func<Task> failure)
        {
            await CallDispatcherAsync(() =>
            {
                ProfileList.Clear();
                ProfileList.AddRange(profiles);
            });

            // Raised after the contents are replaced, since HasSelectedProfile reads the new list.
            OnChange(() => CanSyncProfiles);

            // Decides the outcome from the list after replacement, so an empty profiles argument
            // always leads to failure.
            if (ProfileList.Count > 0)
            {
                SysAction.RunAction(success);
            }
            else
            {
                await SysFunc.RunFunc(failure);
            }
        }
    }
}
