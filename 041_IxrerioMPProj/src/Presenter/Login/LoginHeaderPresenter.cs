/*
 * A login-screen header view model that turns one login view state, fixed at construction, into
 * header strings, visibility flags and back-button navigation. Because the state never changes
 * afterwards, every derived property is simply recomputed from it on read. Languages arrive from
 * an asynchronous environment query and are applied through the SelectedLanguage setter, which
 * switches the translator culture, refreshes shared headers, saves the choice and may restart the
 * login. Logo visibility is set from outside through UpdateJalterelLogo, and toggling the easter
 * egg logs an analytics event and notifies a listener.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Busi;
using Core.Interface.ITables;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.App;
using ApplicationEnvironmentEnum = Core.Data.ApplicationEnvironmentEnum;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.Login
{
    public class LoginHeaderPresenter : LoginSubPresenter
    {
        private bool _showEasterEgg;
        private bool _showJalterelBetaLogo;
        private Dictionary<string, string> _languages;
        private KeyValuePair<string, string> _selectedLanguage;
        /// <summary>
        /// Read-only and assigned only in the constructor, so all state-based properties and the
        /// back navigation depend on this single value.
        /// </summary>
        private readonly LoginViewState _state;
        public ICommand BackCommand { get; set; }
        public Action<bool> EasterEggChanged { get; set; }
        public Action RestartLogin;

        public string HeaderText
        {
            get
            {
                // ChoosingInstance and CompanyInstances share the same text; any state not listed,
                // such as LoggingIn, yields an empty header.
                switch (_state)
                {
                    case LoginViewState.DontSeeProfile:
                        return RS.DON_T_SEE_YOUR_PROFILE; 
                    case LoginViewState.ChoosingProfile:
                        return RS.SELECT_PROFILES_TO_SYNC; 
                    case LoginViewState.ChoosingInstance:
                        return RS.SELECT_AN_INSTANCE; 
                    case LoginViewState.MigrationNotice:
                        return RS.MIGRATE_YOUR_DATA; 
                    case LoginViewState.CompanyInstances:
                        return RS.SELECT_AN_INSTANCE; 
                    default:
                        return string.Empty;
                }
            }
        }

        public string TricklerHeaderText
        {
            get
            {
                switch (_state)
                {
                    case LoginViewState.LoggingIn:
                        return RS.DATA_MIGRATION_TOOL.ToUpper();
                    case LoginViewState.ChoosingInstance:
                        return RS.SELECT_AN_INSTANCE; 
                    default:
                        return string.Empty;
                }
            }
        }

        public string TricklerSubHeaderText
        {
            get
            {
                switch (_state)
                {
                    case LoginViewState.LoggingIn:
                        return RS.FOR_JALTEREL; 
                    case LoginViewState.ChoosingInstance:
                        return RS.THE_INSTANCE_YOU_SELECT; 
                    default:
                        return string.Empty;
                }
            }
        }

        public Dictionary<string, string> Languages
        {
            // Lazily creates an empty dictionary so readers never get null; if a caller sets null,
            // the next read replaces it with a new empty one.
            get { return _languages ?? (_languages = new Dictionary<string, string>()); }
            set { _languages = value; }
        }

        public KeyValuePair<string, string> SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                // Only the Value half is compared, so a pair with a different key but the same
                // value is ignored; since the default pair has a null Value, assigning a pair
                // whose value is null is ignored too.
                if (_selectedLanguage.Value == value.Value) return;

                _selectedLanguage = value;

                // The culture is set first, then the shared headers are refreshed, the choice is
                // saved through ChangeLanguage, and only then is the property change raised.
                DeviceSettings.Translator.SetCulture(value.Key);
                LoginPresenter.UpdateCommonHeaders();
                ChangeLanguage(_selectedLanguage.Key);
                OnChange(() => SelectedLanguage);
            }
        }

        public bool ShowBackButton
        {
            // True exactly in the four states that OnBackClicked handles, so the button never
            // appears where a click would do nothing.
            get { return ShowDontSeeInstance || ShowDontSeeProfile || ShowCreateInstance || ShowCompanyInstances; }
        }

        public bool ShowEasterEgg
        {
            get { return _showEasterEgg; }
            set
            {
                // The event is logged with the new value before the field is stored, always under
                // the LoggingIn navigation page whatever the current state.
                Core.Analytics.Windows.AnalyticsLogging.FeatureLogging.LoginAnalyticsLogger.Instance.LogEvent(LoginAnalyticsHelper.GetNavPage(LoginViewState.LoggingIn),
                    Core.Analytics.Windows.AnalyticsString.Login.LoginDescription.EasterEggToggled, value);
                _showEasterEgg = value;
                EasterEggChanged?.RunAction(value);
                OnChange(() => ShowEasterEgg);
            }
        }

        public bool ShowHeaderShadow
        {
            get { return IsChoosingInstance || IsChoosingProfile || ShowCreateInstance || ShowCompanyInstances || ShowDontSeeInstance; }
        }

        public bool ShowLanguages
        {
            // IsReauthMode and IsDataMigMode come from the base class; the language picker shows
            // only on the plain login view.
            get { return IsLoggingIn && !IsReauthMode && !IsDataMigMode; }
        }

        public bool ShowJalterelBetaLogo
        {
            get { return _showJalterelBetaLogo; }
            set
            {
                _showJalterelBetaLogo = value;
                OnChange(() => ShowJalterelBetaLogo);
                // ShowNormalJalterelLogo is derived from the beta flag and has no setter, so its
                // change has to be raised here too.
                OnChange(() => ShowNormalJalterelLogo);
            }
        }

        public bool ShowNormalJalterelLogo
        {
            get { return !ShowJalterelBetaLogo; }
        }
        public bool IsLoggingIn { get { return _state == LoginViewState.LoggingIn; } }
        private bool IsChoosingInstance { get { return _state == LoginViewState.ChoosingInstance; } }
        private bool IsChoosingProfile { get { return _state == LoginViewState.ChoosingProfile; } }
        private bool ShowDontSeeInstance { get { return _state == LoginViewState.DontSeeInstance; } }
        private bool ShowDontSeeProfile { get { return _state == LoginViewState.DontSeeProfile; } }
        private bool ShowCreateInstance { get { return _state == LoginViewState.CreateInstance; } }
        private bool ShowCompanyInstances { get { return _state == LoginViewState.CompanyInstances; } }

        public LoginHeaderPresenter(LoginViewState state)
        {
            // The callback goes through the SelectedLanguage setter, so receiving the default
            // language also sets the culture, saves it and calls RestartLogin if that has been set
            // by then.
            PopulateLanguages();
            BackCommand = new RelayCommand(OnBackClicked);
            _state = state;
        }

        private void PopulateLanguages()
        {
            Utils.GetCurrentEnvironmentLanguagesWithDefaultSelectedAync(Xm8State, (languages, selectedLanguage) =>
            {
                Languages = languages;
                SelectedLanguage = selectedLanguage;
            });
        }

        private void ChangeLanguage(string language)
        {
            JalterelWindowModel.SetSelectingCulture(language);
            Language.SaveLastLanguage(language);

            // Restarting is optional; without a handler the language change still takes effect.
            if (RestartLogin != null)
            {
                RestartLogin();
            }
        }

        private void OnBackClicked()
        {
            // Back targets: CompanyInstances goes to LoggingIn, DontSeeInstance to
            // ChoosingInstance or LoggingIn, DontSeeProfile to ChoosingProfile, CreateInstance to
            // ChoosingInstance; any other state does nothing.
            if (ShowCompanyInstances)
            {
                LoginPresenter.ChangeState(LoginViewState.LoggingIn);
                return;
            }
            if (ShowDontSeeInstance)
            {
                // When the flag is set, the back step returns to the instance list; otherwise it
                // falls back to the login view.
                if (MigrationNoticePresenter.Was28Installed)
                {
                    LoginPresenter.ChangeState(LoginViewState.ChoosingInstance);
                    return;
                }

                LoginPresenter.ChangeState(LoginViewState.LoggingIn);
                return;
            }

            if (ShowDontSeeProfile)
            {
                LoginPresenter.ChangeState(LoginViewState.ChoosingProfile);
                return;
            }

            if (ShowCreateInstance)
            {
                LoginPresenter.ChangeState(LoginViewState.ChoosingInstance);
            }
        }

        public void UpdateJalterelLogo(ApplicationEnvironmentEnum applicationEnvironment)
        {
            // Only the Dev environment shows the beta logo; every other value shows the normal
            // logo through the derived inverse property.
            ShowJalterelBetaLogo = applicationEnvironment == ApplicationEnvironmentEnum.Dev;
        }
    }
}
