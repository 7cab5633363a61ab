/*
 * Presents application-setting preferences that apply either to one profile or to the whole
 * environment, and lets the user choose which user set to edit. EnvOrOtherSelection switches
 * between the two. Moving to environment settings clears SelectedProfileRecord but remembers it in
 * _prevNonNullProfile, and moving back restores it, so EnableUserSetSelection follows whether a
 * profile is selected. A new SelectedUserSet is first offered to the model through
 * OnSelectedUserSetWillChange and applied only if not cancelled. NotifyModelReady re-derives the
 * choice from the model's current profile and raises a change notice for each bound property.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
    public class PreferenceApplicationSettingPresenter : Sys.Presenter<IPreferenceApplicationSettingModel>
    {
        #region Constructor(s)
        public PreferenceApplicationSettingPresenter(IPreferenceApplicationSettingModel model) : base(model)
        {
            ObservableCollection<JoinedProfileSelectionItem> profileItems;
            // Lets the model force the view to re-read SelectedUserSet.
            _model.ResetUserSetDropdown += () => OnChange(nameof(SelectedUserSet));

            EnableUserSetSelection = (_model.SelectedProfileRecord != null);
            // Index 0 is profile-specific and index 1 is environment; the index 0 string is kept
            // so ShowProfileChoices can compare against it.
            EnvOrOtherChoices = new List<string> { RS.SETUP_PROFILE_SPECIFIC_SETTINGS, RS.SETUP_ENVIRONMENT_SETTINGS };
            _showProfileSpecificSettingsString = EnvOrOtherChoices[0];
            // Goes through the setter, which stores the model's profile, or null on the
            // environment branch, in _prevNonNullProfile; the next lines then set the fallback
            // after this so it isn't overwritten.
            EnvOrOtherSelection = EnvOrOtherChoices[EnableUserSetSelection ? 0 : 1];

            profileItems = _model.ProfileRecords;
            // Example: with no last-used record and three profiles, the first profile becomes the
            // fallback; with a null or empty list it is null.
            _prevNonNullProfile = _model.LastUsedProfileRecord ?? (profileItems != null && profileItems.Count > 0 ? profileItems[0] : null);

            UserResetCommand = new RelayCommand(OnUserReset);
        }
        #endregion

        #region Public Properties
        //////////////////////////////////////////////////////
        public ObservableCollection<JoinedProfileSelectionItem> ProfileRecords => _model.ProfileRecords;

        public JoinedProfileSelectionItem SelectedProfileRecord
        {
            get { return _model.SelectedProfileRecord; }
            set
            {
                _model.SelectedProfileRecord = value;
                OnChange(nameof(SelectedProfileRecord));
                // Setting a profile enables user-set selection and clearing it disables it, which
                // is what the environment branch relies on.
                EnableUserSetSelection = (value != null);
            }
        }

        public ObservableCollection<UserSetSelectionItem> UserSetSelectionOptions => _model.UserSetSelectionOptions;

        /// <summary>
        /// The reset button shows only while the current-user set is selected.
        /// </summary>
        public bool UserResetButtonVisibility => (_model.SelectedUserSet == SettingsUserSet.CurrentUser);

        public SettingsUserSet SelectedUserSet
        {
            get { return _model.SelectedUserSet; }
            set
            {
                if (value != _model.SelectedUserSet)
                {
                    // The callback may run later. Both notices are raised even on cancel, so the
                    // view returns to the model's value.
                    _model.OnSelectedUserSetWillChange(cancel =>
                    {
                        if (!cancel)
                        {
                            _model.SelectedUserSet = value;
                        }

                        OnChange(nameof(UserResetButtonVisibility));
                        OnChange(nameof(SelectedUserSet));
                    });
                }
            }
        }

        public bool EnableUserSetSelection
        {
            get { return _enableUserSetSelection; }
            set
            {
                if (value != _enableUserSetSelection)
                {
                    _enableUserSetSelection = value;
                    OnChange(nameof(EnableUserSetSelection));
                    if (value)
                    {
                        // Reset-button visibility is re-announced only when selection becomes
                        // enabled.
                        OnChange(nameof(UserResetButtonVisibility));
                    }
                }
            }
        }

        public List<string> EnvOrOtherChoices { get; private set; }
        public string EnvOrOtherSelection
        {
            get { return _envOrOtherSelection; }
            set
            {
                if (value != _envOrOtherSelection)
                {
                    _envOrOtherSelection = value;

                    OnChange(nameof(EnvOrOtherSelection));
                    OnChange(nameof(ShowProfileChoices));

                    JoinedProfileSelectionItem newSelectedProfileRecord = null;
                    // Reads the field just assigned, so this reflects the new choice.
                    if (ShowProfileChoices)
                    {
                        newSelectedProfileRecord = _model.SelectedProfileRecord ?? _prevNonNullProfile;
                    }
                    else
                    {
                        _prevNonNullProfile = _model.SelectedProfileRecord;
                    }

                    SelectedProfileRecord = newSelectedProfileRecord;
                    return;
                }
            }
        }
        public bool ShowProfileChoices => _envOrOtherSelection == _showProfileSpecificSettingsString;

        //////////////////////////////////////////////////////

        public ICommand UserResetCommand { get; private set; }
        #endregion

        #region Public Events
        public System.Action OnUserResetButtonClick { get; set; }
        #endregion

        #region Event Handlers
        //////////////////////////////////////////////////////
        private void OnUserReset()
        {
            // Does nothing when no handler is assigned.
            if (OnUserResetButtonClick != null)
                OnUserResetButtonClick();
        }
        //////////////////////////////////////////////////////
        #endregion

        #region Instance Methods
        //////////////////////////////////////////////////////

        public override void Initialized()
        {
        }

        [CanBeNull]
        public JoinedProfileSelectionItem GetJoinedProfileSelectionItem([CanBeNull]string profileDisplayName)
        {
            // A null or empty name returns null; otherwise the first exact, case-sensitive
            // DisplayName match is returned, or null.
            if (string.IsNullOrEmpty(profileDisplayName)) return null;

            return ProfileRecords.FirstOrDefault(item => item.DisplayName.Equals(profileDisplayName));
        }

        [CanBeNull]
        public UserSetSelectionItem GetUserSetSelectionItem([CanBeNull]string userDisplayName)
        {
            if (UserSetSelectionOptions == null || UserSetSelectionOptions.Count == 0) return null;

            // An empty name selects the option for the current SelectedUserSet; otherwise the
            // option is matched by exact display text.
            var userSelection = string.IsNullOrEmpty(userDisplayName) ?
                UserSetSelectionOptions.FirstOrDefault(item => item.UserSet == SelectedUserSet) :
                UserSetSelectionOptions.FirstOrDefault(item => item.Display.Equals(userDisplayName));

            // Falls back to the first option; for example, with options A and B and the name "C",
            // A is returned.
            return userSelection ?? UserSetSelectionOptions[0];
        }

        public void NotifyModelReady()
        {
            EnableUserSetSelection = (_model.SelectedProfileRecord != null);
            // If the choice is unchanged the setter does nothing, which is why the notices below
            // are raised explicitly.
            EnvOrOtherSelection = EnvOrOtherChoices[EnableUserSetSelection ? 0 : 1];
            OnChange(nameof(EnvOrOtherSelection));
            OnChange(nameof(ShowProfileChoices));
            OnChange(nameof(UserResetButtonVisibility));
            OnChange(nameof(SelectedUserSet));
            OnChange(nameof(SelectedProfileRecord));
        }
        //////////////////////////////////////////////////////
        #endregion

        private bool _enableUserSetSelection;
        private JoinedProfileSelectionItem _prevNonNullProfile;
        private string _envOrOtherSelection;
        private readonly string _showProfileSpecificSettingsString;

    }
}
