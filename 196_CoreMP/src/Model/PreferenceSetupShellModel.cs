/*
 * Base model for preference setup shells that lets the user pick a profile and the set of users
 * the settings apply to, and keeps the inherited PagesReadOnly flag in step with those choices and
 * the rights of the core state. The constructor loads the sorted profile list, builds the user-set
 * options and computes read-only, in that order. Changing the profile or user set recomputes
 * read-only and calls virtual hooks for derived classes. ProfileWasChanged rebuilds the options,
 * keeps the prior user set if it is still offered and raises ResetUserSetDropdown so a view can
 * reload the list.
 */
namespace Core.MP.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Threading;

    using Core.Data;
    using Core.Sys;
    using Core.Interface.ITables;

    using Core.MP.Model.UI.Extended;
    using Core.Data.Res;

    public abstract class PreferenceSetupShellModel : SetupShellModel, IPreferenceApplicationSettingModel 
    {
        /// <summary>
        /// Backing delegate for ResetUserSetDropdown, updated without locks by its add and remove
        /// accessors.
        /// </summary>
        event Action _resetUserSetDropdown;

        protected SettingsUserSet _selectedUserSet = SettingsUserSet.CurrentUser;
        ICoreState _coreState;
        protected Dispatcher _dispatcher;
        JoinedProfileSelectionItem _selectedProfileRecord;

        protected PreferenceSetupShellModel([NotNull]ICoreState coreState, [NotNull]string currentProfileCode)
        {
            // The rights checks below read the object returned by ConstructICopy, not the
            // coreState argument itself.
            _coreState = coreState.ConstructICopy() as ICoreState;
            // Captures the dispatcher of the constructing thread for derived classes.
            _dispatcher = Dispatcher.CurrentDispatcher;

            // No profile is selected yet, so the options hold only the current user and read-only
            // depends on the Admin right.
            LoadProfileInfo();
            ConfigureWhoAppliedToDropDown();

            ResetReadOnly();
        }

        protected ICoreState CurrentCoreState
        {
            get { return _coreState; }
            set { _coreState = value; }
        }

        public ObservableCollection<JoinedProfileSelectionItem> ProfileRecords { get; private set; }

        [CanBeNull]
        public JoinedProfileSelectionItem SelectedProfileRecord
        {
            get { return _selectedProfileRecord; }
            set
            {
                // Clearing an already empty selection returns early; any other change triggers
                // OnProfileSelectionChanged.
                if (value == null && _selectedProfileRecord == null)
                    return;

                if (value != _selectedProfileRecord)
                {
                    _selectedProfileRecord = value;
                    OnProfileSelectionChanged();
                }
            }
        }

        public JoinedProfileSelectionItem LastUsedProfileRecord { get; protected set; }

        public ObservableCollection<UserSetSelectionItem> UserSetSelectionOptions { get; private set; }
        public SettingsUserSet SelectedUserSet
        {
            get { return _selectedUserSet; }
            set
            {
                if (value != _selectedUserSet)
                {
                    _selectedUserSet = value;

                    // Read-only is recomputed before the hook so overrides see the new value.
                    ResetReadOnly();

                    OnSelectedUserSetChanged();
                }
            }
        }
        protected bool AllowSystemChanges
        {
            get { return _coreState.IsAvailable(AvailableEnum.AllowChangeSettings); }
        }

        public event Action ResetUserSetDropdown
        {
            add
            {
                Action wasHandler;
                Action handler = _resetUserSetDropdown;
                // Retries until no other thread has replaced the delegate between the read and the
                // swap, so concurrent subscriptions are not lost.
                do
                {
                    wasHandler = handler;
                    Action combinedValue = (Action) Delegate.Combine(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _resetUserSetDropdown, combinedValue, wasHandler);
                }
                while (handler != wasHandler);
            }
            remove
            {
                Action wasHandler;
                Action handler = _resetUserSetDropdown;
                do
                {
                    wasHandler = handler;
                    Action combinedValue = (Action) Delegate.Remove(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _resetUserSetDropdown, combinedValue, wasHandler);
                }
                while (handler != wasHandler);
            }
        }

        public bool PagesReadOnly
        {
            get { return base.PagesReadOnly; }
        }

        protected virtual void OnProfileSelectionChanged()
        {
            ResetReadOnly();
        }

        protected virtual void OnSelectedUserSetChanged()
        {
        }

        /// <summary>
        /// The default passes false to the callback at once via SysAction.RunAction; overrides can
        /// answer later or pass true.
        /// </summary>
        public virtual void OnSelectedUserSetWillChange(Action<bool> onCompleteTrueToCancel)
        {
            SysAction.RunAction(onCompleteTrueToCancel, false);
        }

        protected void OnResetUserSetDropdown()
        {
            if (_resetUserSetDropdown != null)
            {
                _resetUserSetDropdown();
            }
        }

        /// <summary>
        /// Without a profile, pages are editable only with the Admin right. With a profile, the
        /// current user set is always editable, while NewUsers or AllUsers is read-only unless
        /// AllowChangeSettings is available.
        /// </summary>
        protected void ResetReadOnly()
        {
            if (SelectedProfileRecord == null)
            {
                base.PagesReadOnly = !CurrentCoreState.IsAvailable(AvailableEnum.Admin);
            }
            else
            {
                base.PagesReadOnly = _selectedUserSet != SettingsUserSet.CurrentUser && !AllowSystemChanges;
            }
        }

        /// <summary>
        /// The collection is cleared rather than replaced so a bound view keeps the same instance.
        /// </summary>
        void ConfigureWhoAppliedToDropDown()
        {
            if (UserSetSelectionOptions == null)
            {
                UserSetSelectionOptions = new ObservableCollection<UserSetSelectionItem>();
            }
            else
            {
                UserSetSelectionOptions.Clear();
            }

            UserSetSelectionOptions.Add(new UserSetSelectionItem()
                                            {
                                                Display = _coreState.UserCode,
                                                UserSet = SettingsUserSet.CurrentUser
                                            });

            if (SelectedProfileRecord != null) // profile-based
            {
                var isAdmin = AllowSystemChanges;

                // Example: with AddProfiles but not AllowChangeSettings, the list is current user
                // and new users; all users needs both AllowChangeSettings and ManageUsers.
                if (isAdmin || _coreState.IsAvailable(AvailableEnum.AddProfiles))
                {
                    UserSetSelectionOptions.Add(new UserSetSelectionItem()
                                                    {
                                                        Display = RS.SETTINGS_NEW_USERS,
                                                        UserSet = SettingsUserSet.NewUsers
                                                    });

                    if (isAdmin && _coreState.IsAvailable(AvailableEnum.ManageUsers))
                    {
                        UserSetSelectionOptions.Add(new UserSetSelectionItem()
                                                        {
                                                            Display = RS.SETTINGS_ALL_USERS,
                                                            UserSet = SettingsUserSet.AllUsers
                                                        });
                    }
                }
                // The field is set directly, so neither ResetReadOnly nor OnSelectedUserSetChanged
                // runs here.
                _selectedUserSet = SettingsUserSet.CurrentUser;
            }
            else // system-based
            {
                _selectedUserSet = SettingsUserSet.CurrentUser;
            }
        }

        /// <summary>
        /// Example: with all users selected and the profile cleared, the rebuilt list offers only
        /// the current user, so the selection stays at CurrentUser.
        /// </summary>
        protected void ProfileWasChanged()
        {
            var curSet = _selectedUserSet;

            ConfigureWhoAppliedToDropDown();

            foreach (var item in UserSetSelectionOptions)
            {
                if (curSet == item.UserSet)
                {
                    _selectedUserSet = curSet;
                    break;
                }
            }

            OnResetUserSetDropdown();

        }

        void LoadProfileInfo()
        {
            // Each record is shown under its translated profile name, and the list is sorted by
            // that name with string.CompareTo before it is wrapped.
            IEnumerable<JoinedProfileRecord> recs = CurrentCoreState.CoreTables.GetValidProfileRecs(true);
            List<JoinedProfileSelectionItem> infos = new List<JoinedProfileSelectionItem>();

            foreach (var profileRec in recs)
            {
                infos.Add(new JoinedProfileSelectionItem()
                {
                    DisplayName = Language.GetTranslatedProfileName(profileRec.Profile.Name),
                    Record = profileRec
                });
            }
            infos.Sort((prof1, prof2) =>
                       prof1.DisplayName.CompareTo(prof2.DisplayName));

            // Each call replaces the collection rather than updating it.
            ProfileRecords = new ObservableCollection<JoinedProfileSelectionItem>(infos);
        }

        /// <summary>
        /// Selects the first item whose profile code equals currentProfileCode through the setter,
        /// so the change hook runs; a null list or no match leaves the selection as it was.
        /// </summary>
        protected internal void SetCurrentProfile(string currentProfileCode, [NotNull]IList<JoinedProfileSelectionItem> profileRecords)
        {
            if (profileRecords != null)
            {
                foreach (var info in profileRecords)
                {
                    var rec = info.Record;
                    if (rec.Profile.Code == currentProfileCode)
                    {
                        SelectedProfileRecord = info;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs the text shown in the who-applied-to dropdown with the user set it stands for.
    /// </summary>
    public class UserSetSelectionItem
    {
        public string Display { get; set; }
        public SettingsUserSet UserSet { get; set; }
    }


    /// <summary>
    /// Pairs a profile record with the translated name used for display and sorting.
    /// </summary>
    public class JoinedProfileSelectionItem
    {
        string _displayName;
        JoinedProfileRecord _record;
        
        public string DisplayName
        {
            [NotNull]
            get { return _displayName; }
            [NotNull]
            set { _displayName = value; }
        }

        public JoinedProfileRecord Record
        {
            [NotNull]
            get { return _record; }
            [NotNull]
            set { _record = value; }
        }
    }
}
