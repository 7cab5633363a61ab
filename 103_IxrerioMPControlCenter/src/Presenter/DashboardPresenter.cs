/*
 * Drives a dashboard screen: it holds the shared list of synced profiles and the selected profile,
 * switches the shared Xm8State to a new profile, and runs background or user-triggered syncs. The
 * profile list, the selection and the changing flag are static, so every instance sees the same
 * values until Reset or ResetProfileList clears them. A sync goes from HandleSyncAsync to
 * RunSyncAsync, which may skip under the one-day rule in AllowSync, and otherwise logs in silently
 * and then fetches missing default price lists for each profile. Pressing sync while a sync runs
 * aborts it instead, and new syncs are refused for AbortPauseDuration milliseconds. The
 * constructor subscribes to address-registration messages, and Dispose releases that subscription.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Data;
using Shared.IoC;
using Shared.Messages;
using Shared.Networking.Api;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.MP.Proj.Queue;

using DashboardType = Ixrerio.MP.ControlCenter.Data.DashboardType;
using UserRecord = Core.Interface.ITables.UserRecord;
using InstanceSettings = Ixrerio.MP.Global.Model.InstanceSettings;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class DashboardPresenter : DashboardPresenterBase
    {
		#region Fields
		private FiltersDropdownPresenter _filtersDropdownPresenter;
		/// <summary>
		/// Static, so the selection is shared by every DashboardPresenter; null makes the
		/// SelectedProfile getter work it out again from the default profile.
		/// </summary>
		private static ProfileCollectionItem _selectedProfile = null;
        /// <summary>
        /// The profile this instance last applied in ChangeProfile; Refresh compares it with the
        /// shared _selectedProfile to pick up a selection made through another instance.
        /// </summary>
        private ProfileCollectionItem _selectedInstanceProfile = null;

        /// <summary>
        /// Static like the selection; while true the SelectedProfile setter ignores new values.
        /// </summary>
        private static bool _isChangingProfile = false;
		private static ObservableCollection<ProfileCollectionItem> _syncedProfiles = null;

		private TinyMessenger.TinyMessageSubscriptionToken _xactNetRegistrationComplete;

        /// <summary>
        /// True only while HandleSyncAsyncNoButton awaits, so a background sync that meets a
        /// running sync returns false instead of aborting it, and StartSyncing is told the sync
        /// came without the button.
        /// </summary>
        private bool _noButton = false;

		private SyncButtonStateEnum SyncState => SyncButtonPresenter.SyncState.State;
		#endregion

		#region Properties		
		public bool ShowNotification { get; set; }

		public event System.Action ChangingProfile;
		public event System.Action ProfileChanged;

		/// <summary>
		/// Hooks set from outside to store and read the default profile code; either may be null,
		/// and then nothing is stored and the getter falls back to the first synced profile.
		/// </summary>
		public static System.Action<string> SetDefaultProfile { get; set; }
		public static System.Func<string> GetDefaultProfile { get; set; }

		public DashboardType DashboardType { get; }
        public UserRecord UserRecord => GlobalXm8StateWrapper.Xm8State.UserRecord;
		public UserButtonPresenter UserButtonPresenter { get; }
    	public NotificationsPresenter NotificationsPresenter { get; }

		/// <summary>
		/// Forwards to NotificationsPresenter; without one the getter returns null and the setter
		/// does nothing.
		/// </summary>
		public Action<NotificationItem, bool, System.Action> ShowNotificationSlideInEvent
		{
			get
			{
				return NotificationsPresenter?.ShowNotificationSlideInEvent;
			}

			set
			{
				if (NotificationsPresenter != null)
				{
					NotificationsPresenter.ShowNotificationSlideInEvent = value;
				}
			}
		}

        public SyncButtonPresenter SyncButtonPresenter => SyncButtonPresenter.Instance;
        
		public FiltersDropdownPresenter FiltersDropDownPresenter
		{
			get { return _filtersDropdownPresenter; }
			set { _filtersDropdownPresenter = value; OnChange(() => FiltersDropDownPresenter); }
		}

		public ProjectsPresenter FilterSearchDataContext { get; set; }

        public static ObservableCollection<ProfileCollectionItem> SyncedProfiles
        {
            get { return _syncedProfiles ?? (_syncedProfiles = new ObservableCollection<ProfileCollectionItem>()); }
            set { _syncedProfiles = value; }
        }

        public bool IsChangingProfile
        {
            get { return _isChangingProfile; }
            set { _isChangingProfile = value; OnChange(nameof(IsChangingProfile)); }
        }

        public ProfileCollectionItem SelectedProfile
        {
            get
            {
                // Returns the cached selection, or else the synced profile whose Code equals the
                // default code, or the first one when no default is set; the result stays null
                // when the list is empty or no code matches, and the lookup repeats on the next
                // read.
                if (_selectedProfile != null) { return _selectedProfile; }

                var defProfile = GetDefaultProfile?.Invoke();
                _selectedProfile = string.IsNullOrEmpty(defProfile)
                    ? SyncedProfiles.FirstOrDefault()
                    : SyncedProfiles.FirstOrDefault(item => item.Code == defProfile);

                return _selectedProfile;
            }
			set
			{
				// Null, the current selection and any value given during another change are
				// ignored; the switch runs on a thread-pool task, so the selection has not changed
				// yet when the setter returns.
				if (value != null && _selectedProfile != value && !IsChangingProfile)
				{
					Task.Run(() => ChangeProfile(value));
				}
			}
        }

        public string Title
        {
            get;
            private set;
		}

		public RelayCommand SyncCommand { get; private set; }
		#endregion

		public DashboardPresenter(DashboardType dashboardType, ProjectsPresenter filterSearchDataContext = null,
			UserButtonPresenter ubPres = null, NotificationsPresenter notifPres = null)
		{
            ShowProfileCb = true;

            // The static list is filled from instance settings only when it is empty, so later
            // instances reuse it.
            if(SyncedProfiles.Count == 0)
            {
                SyncedProfiles.AddRange(InstanceSettings.Instance.SyncedProfiles);
            }

            DashboardType = dashboardType;
			FilterSearchDataContext = filterSearchDataContext;
            this.UserButtonPresenter = ubPres;
            this.NotificationsPresenter = notifPres;

            // Xm8State is shared: the first instance, or the first after Reset sets it to null,
            // makes its own copy of the global state with the user and selected profile, and later
            // ones only copy the global translator culture.
            if (Xm8State == null)
            {
                Xm8State = GlobalXm8StateWrapper.Xm8State.ConstructICopy() as IXm8State;

                Xm8State?.SetUserAndProfile(Xm8State?.UserCode, SelectedProfile?.Code, out string err);
            }
            else
            {
                Xm8State.Translator.SetCulture(GlobalXm8StateWrapper.Xm8State.Translator.Culture);
            }

            Title = GetTitle(dashboardType);
            ShowNotification = notifPres != null;
			// Button syncs are forced, bypassing the one-day check; the command is enabled only
			// when a notifications presenter was supplied.
			SyncCommand = new RelayCommand(() => Task.Run(() => HandleSyncAsync(true))) { IsEnabled = NotificationsPresenter != null };

            var mhub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			// Each completed address registration starts a forced sync; the token is released in
			// Dispose.
			_xactNetRegistrationComplete = mhub.Subscribe<XactNetAddressRegisteredMessage>(msg => Task.Run(() => HandleSyncAsync(true)));
		}

		/// <summary>
		/// Clears all shared static state and resets the settings singletons, both queues, the sync
		/// button and the update model; the next constructor then builds a fresh state copy and
		/// profile list.
		/// </summary>
		public static void Reset()
        {
            SyncedProfiles.Clear();
            SetDefaultProfile = null;
            GetDefaultProfile = null;
            _isChangingProfile = false;
            Xm8State = null;
            _selectedProfile = null;

            InstanceSettings.Instance.Reset();
            UserDeviceSettings.Instance.Reset();
            EstimateQueue.ResetSingleton();
            GlobalSyncQueue.ResetSingleton();
            SyncButtonPresenter.ResetSingleton();
            DesktopUpdateModel.Reset();
        }

        /// <summary>
        /// Clears only the profile list and selection, so SelectedProfile stays null until the list
        /// is filled again.
        /// </summary>
        public static void ResetProfileList()
        {
            SyncedProfiles.Clear();
            _selectedProfile = null;
        }

		/// <summary>
		/// Allows a sync when forced, when the last sync failed, when no successful sync time is
		/// stored, or when the last success is at least a day old. Example: success at 09:00
		/// yesterday and now 10:00 gives 09:00 today &lt;= 10:00, so it syncs; at 08:00 it would
		/// not.
		/// </summary>
		private static bool AllowSync(bool force)
		{
			if (force)
			{
				return true;
			}

			var stables = new LastSyncTable();

			if (InstanceSettings.Instance.LastSyncFailed == false &&
				stables.TryGetLastSuccessfulSyncTime(DeviceSettings.Instance.InstanceId, DeviceSettings.Instance.Xid, out var lastSyncTime))
			{
				return lastSyncTime.AddDays(1).CompareTo(DateTime.Now) <= 0;
			}

			return true;
		}

        /// <summary>
        /// A sync refused by AllowSync returns true without running, so callers treat a skipped
        /// sync as a success; otherwise it runs startSync, logs in silently to the selected
        /// instance with every synced profile code joined by commas, then checks price lists, and
        /// returns false only when an exception is caught.
        /// </summary>
        private static async Task<bool> RunSyncAsync(bool forceSync, Action startSync)
        {
            var settings = DeviceSettings.Instance;

            if (!AllowSync(forceSync))
			{
				return true;
			}

            startSync?.Invoke();

            var login = new LoginPresenter(new DesktopLoginModel(settings), new DesktopUpdateModel(settings), LoginMode.Regular);
            // The static flag is saved and restored in finally, so its value comes back even when
            // the silent sync throws.
            var skipSyncOriginalValue = LoginPresenter.SkipSyncIfAble;
            try
            {
                LoginPresenter.SkipSyncIfAble = false; //handle skipping sync on the table level
                await login.SilentSyncAlreadyLoggedInAsync(login.ChooseInstancePresenter.SelectedInstance, string.Join(",", InstanceSettings.Instance.SyncedProfiles.Select(item => item.Code)));
                // Not awaited, so this method can return before the price list downloads finish.
                DownloadDefaultPriceListIfMissingFromDatabase();
                return true;
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                return false;
            }
            finally
            {
                LoginPresenter.SkipSyncIfAble = skipSyncOriginalValue;
            }
        }

        /// <summary>
        /// Set together with Pausing when a button press aborts a running sync; the next
        /// HandleSyncAsync to get past RunSyncAsync clears it.
        /// </summary>
        private static bool _wasPaused = false;
        private static object _pauseLock = new object();
        /// <summary>
        /// Volatile because it is read without the lock from several threads.
        /// </summary>
        public static volatile bool Pausing = false;
        /// <summary>
        /// Milliseconds for which new syncs stay refused after an abort.
        /// </summary>
        public readonly int AbortPauseDuration = 1000;

		/// <summary>
		/// Prevents the user from triggering a sync from the button while syncing using "No Button"
		/// meaning background syncs from a sync change, profile change, etc.
		/// </summary>
        public async Task<bool> HandleSyncAsyncNoButton()
        {
            // Background syncs are refused during the pause and while the button is in the aborted
            // state.
            if(Pausing || SyncState == SyncButtonStateEnum.Aborted)
            {
                return await Task.FromResult(false);
            }

            _noButton = true;
            var result = await HandleSyncAsync();
            _noButton = false;

            return result;
        }

        public async Task<bool> HandleSyncAsync(bool forceSync = false)
		{
			if (Pausing)
				return false;

            // A request during a running sync acts as a cancel, except for no-button syncs, which
            // just return false.
            if (SyncState == SyncButtonStateEnum.Syncing)
            {
                if (_noButton)
                {
                    return false;
                }

                lock (_pauseLock)
                {
                    Pausing = true;
                    _wasPaused = true;
                }

                await SyncButtonPresenter.AbortSyncing(SyncSource.TableSync);

                // Not awaited: this call returns false at once while a background task holds the
                // lock, sleeps, then lifts the pause; other code taking the lock waits for that
                // second.
                Task.Run(() =>
                {
                    lock (_pauseLock)
                    {
                        System.Threading.Thread.Sleep(AbortPauseDuration);
                        Pausing = false;
                    }
                });

				return false;
            }

			// Fetching notifications is not awaited, and both queues are started before the sync
			// itself.
			NotificationsPresenter?.GetNotificationsAsync();
            GlobalSyncQueue.Instance.StartQueueIfNeeded();
            EstimateQueue.Instance.StartQueueIfNeeded();

            // startSync runs only when AllowSync lets the sync through, so the button shows
            // syncing only for real runs.
            var success = await RunSyncAsync(forceSync, () => SyncButtonPresenter.StartSyncing(SyncSource.TableSync, _noButton));

            // After an abort, a failed run returns here without setting a result, which leaves the
            // aborted button state as it is.
            lock(_pauseLock)
            {
                if (_wasPaused)
                {
                    _wasPaused = false;
					if (!success)
					{
                        return false;
					}
                }
            }

            // The result is posted to the UI thread: SetTableSyncResult gets true on failure, and
            // the snackbar shows only on success, which includes a skipped sync.
            await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                SyncButtonPresenter.SetTableSyncResult(!success);
                if (success)
                {
                    ShowSnackbar(Core.Data.Res.RS.SUCCESSFULLY_SYNC_USER_DATA);
                }
            }));

            return success;
        }

        /// <summary>
        /// Applies the shared selection without raising events when another instance changed it,
        /// then the empty name raises change notification for every property.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            FiltersDropDownPresenter?.Refresh();

            if (_selectedInstanceProfile != _selectedProfile)
            {
                ChangeProfile(_selectedProfile, false);
            }
			OnChange(string.Empty);
        }

        /// <summary>
        /// Sets both selection fields, stores the default and raises ChangingProfile; when the code
        /// differs from the state's current profile, it asks for a copy of the state on the new
        /// profile and swaps Xm8State in the callback. IsChangingProfile stays true until that
        /// callback or the same-profile branch runs.
        /// </summary>
        private void ChangeProfile(ProfileCollectionItem newProfile, bool invokeEvents = true)
        {
            IsChangingProfile = true;

            // Taken before the switch so the new code can be compared with the state's current
            // one.
            var oldProfile = Xm8State.ProfileCode;
            _selectedProfile = _selectedInstanceProfile = newProfile;

            if (invokeEvents)
            {
                SetDefaultProfile?.Invoke(_selectedProfile.Code);
                ChangingProfile?.Invoke();
            }

            if (_selectedProfile != null && _selectedProfile.Code != oldProfile)
            {
                Xm8State.ChangeProfileAsCopyAsync(_selectedProfile.Code, (xm8State, reason) =>
                {
                    Xm8State = (IXm8State)xm8State;
                    if (invokeEvents)
                    {
                        ProfileChanged?.Invoke();
                    }
                    IsChangingProfile = false;
                });
            }
            else
            {
                if (invokeEvents)
                {
                    ProfileChanged?.Invoke();
                }
                IsChangingProfile = false;
            }

            // Raised at once, which can come before the asynchronous state copy is ready.
            OnChange(nameof(SelectedProfile));
        }

        /// <summary>
        /// Local and any unlisted type get an empty title.
        /// </summary>
        private static string GetTitle(DashboardType type)
        {
            switch (type)
            {
                case DashboardType.History:
                    return RS.HISTORY;
				case DashboardType.Queued:
					return RS.QUEUED_PROJECTS;
                case DashboardType.Preferences:
                    return RS.PREFERENCES;
				case DashboardType.Tools:
					return RS.TOOLS;
                case DashboardType.Local:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// For each synced profile, takes a copy of the shared state switched to that profile and,
        /// when its named default price list is not in the table, downloads it and loads it into
        /// that copy's price list table. The loop runs over a snapshot of the list and stops when
        /// there is no shared state; download and load errors are logged and the next profile is
        /// tried.
        /// </summary>
        public static async void DownloadDefaultPriceListIfMissingFromDatabase()
        {
            foreach(var profile in SyncedProfiles.ToList())
            {
                var stateCopy = Xm8State?.ConstructICopy() as IXm8State;
                if (stateCopy == null)
                {
                    break;
                }
                stateCopy.ChangeProfile(profile.Code, out var err);

                var profileDef = stateCopy.ProjDefaults;
                
                //--First let's see if our current Default Price List is in the DB.
                string defaultPL = profileDef.PriceList;
                string defaultPLCulture = profileDef.PriceListCulture;

                if(IsDefaultPLMissing(defaultPL, defaultPLCulture) && defaultPL != "")
                {
                    // Starts as a failure so that a request that throws skips the load step.
                    PLResponse response = new PLResponse { Success = false };
                    try
                    {
                        //--Download if not.
                        response = await NetworkApi.Resolve<IPriceListApi>()
                        .Execute(api => api.GetPriceList(defaultPL, defaultPLCulture, stateCopy.ProfileCode, Cultures.Current));
                    }
                    catch(Exception ex)
                    {
                        Log.WriteLog(LogLevel.Error, $"Failed to download Pricelist {stateCopy.ProfileCode} for profile {stateCopy.ProjDefaults.PriceList} during preferences sync. Reason: {ex.Message}");
                    }

                    if (response.Success == true)
                    {
                        Func<Ixrerio.Data.PLDoc.PLDoc, bool> updateIoTable = plDoc =>
                            stateCopy.Xm8Tables.PriceList.AddOrUpdateDoc(null, null, plDoc);

                        
                        try
                        {
                            // Loads the downloaded bytes into a new PLDoc and passes it to
                            // updateIoTable; an exception from either step is logged and the
                            // profile is skipped.
                            new Ixrerio.Data.PLDoc.PLDoc()
                                .Tee((pldoc) => pldoc.Load(response.PLBytes, true))
                                .Map(updateIoTable);
                        }
                        catch (Exception ex)
                        {
                            Log.LogException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the hub subscription made in the constructor; until then each
        /// address-registration message still starts a sync through this instance.
        /// </summary>
        public void Dispose()
        {
            _xactNetRegistrationComplete.Dispose();
        }

        /*We need to check if the Price List of our current state exists in our database. we can do this through a
         * filter and continue to confirm with the priceListCount.*/
        private static bool IsDefaultPLMissing(string defaultPL, string defaultPLCulture)
        {
            // Without a price list name there is nothing to look up or download.
            if (string.IsNullOrEmpty(defaultPL))
                return false;

            // The check uses the shared state's instance and tables, not the per-profile copy; the price list
            // table keys its rows by name (no culture column), so any profile's list of that name counts.
            return !Xm8State.Xm8Tables.PriceList.Exists(null, defaultPL);
            
        }
	}
}
