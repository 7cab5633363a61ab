/*
 * Backs the user menu of the control center. It shows the signed-in user's details, switches the
 * UI language, handles logout and account management, and tracks whether the user has an XactNet
 * address. The constructor starts an asynchronous registration check and subscribes to a hub
 * message that reports a completed registration. Changing SelectedLanguage sets the culture and
 * then calls ChangeLanguage, which can roll the model back to _oldLang or queue a restart through
 * RestartJalterelHandler. Dispose ends the hub subscription.
 */
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Ixrerio.Busi.Windows;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model.App;
using Shared.Data;
using Shared.IoC;
using Shared.Models;
using Shared.Interfaces;
using TinyMessenger;
using Shared.Messages;
using Ixrerio.MP.Proj.Presenter.Login;
using Urls = Core.Busi.Urls;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class UserButtonPresenter : PresenterBase
    {
        private readonly UserButtonModel _model;
        /// <summary>
        /// Holds the language that was selected before the latest change, so ChangeLanguage can
        /// restore it when switching is blocked.
        /// </summary>
        private KeyValuePair<string, string> _oldLang;
        private bool _isOpen;
        private bool _isXactNetRegistered;
        private TinyMessageSubscriptionToken _xactNetRegistrationComplete;

        public ControlCenterMenu.RestartJalterelDelegate RestartJalterelHandler;

        public UserButtonPresenter(UserButtonModel model, bool canOpen = true)
        {
            _model = model;
            CanOpen = canOpen;
            // This call is not awaited. It runs synchronously up to its first await, and the flag
            // is updated later when the check finishes.
            CheckXactNetRegistration();
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            // The token is kept so that Dispose can unsubscribe this presenter from the shared
            // hub.
            _xactNetRegistrationComplete = hub.Subscribe<XactNetAddressRegisteredMessage>(XactNetRegistrationComplete);

            LogoutCommand = new RelayCommand(LogoutHandler);
            ManageAccountCommand = new RelayCommand(ManageAccount);
        }

        public string Instance => _model.Instance;

        public bool CanOpen { get; }

        public string FirstName => _model.FirstName;

        public string LastName => _model.LastName;

        public string FullName => $@"{_model.FirstName} {_model.LastName}";

        public string Phone => _model.Phone;

        public bool HasAlternateEmail => _model.HasAlternateEmail;

        public bool HasPhoneNumber => _model.HasPhoneNumber;

        public UserRecord UserRec => _model.UserRec;

        public ICommand LogoutCommand { get; set; }

        public ICommand ManageAccountCommand { get; set; }

        public ICommand RegisterInstanceCommand { get; set; }

        public bool IsOpen
        {
            // Stays false when CanOpen is false, whatever was stored.
            get => _isOpen && CanOpen;
            set
            {
                if (!CanOpen)
                    return;

                _isOpen = value;
                // Each open or close re-notifies SelectedLanguage, so bindings re-read the model
                // value, including a value restored by ChangeLanguage.
                OnChange(() => SelectedLanguage);
                OnChange(nameof(IsOpen));
            }
        }

        public static bool IsShowMessageBoxAlreadyAttached { get; set; }

        public Dictionary<string, string> Languages
        {
            get => _model.Languages;
            set
            {
                _model.Languages = value;
                OnChange(() => Languages);
            }
        }

        public KeyValuePair<string, string> SelectedLanguage
        {
            get => _model.SelectedLanguage;
            set
            {
                // Only the Value part is compared, so selecting an entry with an equal Value does
                // nothing.
                if (_model.SelectedLanguage.Value == value.Value)
                    return;

                // Update license agreement if needed
                Task.Run(async () => await LicenseAgreementUtils.UpdateLicenseAgreementIfNeededAsync());

                DeviceSettings.Instance.Translator.SetCulture(value.Key);
                LoginPresenter.UpdateCommonHeaders();

                // The previous selection is stored before the model is overwritten, so that
                // ChangeLanguage can roll it back.
                _oldLang = _model.SelectedLanguage;
                _model.SelectedLanguage = value;
                OnChange(() => SelectedLanguage);
                ChangeLanguage(value.Key);
            }
        }

        public string CurrentCulture
        {
            get
            {
                var currentCulture = new CultureInfo(Language.GetLastLanguage());
                return currentCulture?.DisplayName;
            }
        }

        public bool IsXactNetRegistered
        {
            get => _isXactNetRegistered;
            set
            {
                _isXactNetRegistered = value;
                OnChange(nameof(IsXactNetRegistered));
            }
        }

        public string XactNetAddress
        {
            get => _model.XactNetAddress;
            set
            {
                _model.XactNetAddress = value;
                OnChange(nameof(XactNetAddress));
            }
        }

        private void XactNetRegistrationComplete(XactNetAddressRegisteredMessage obj)
        {
            // On success the address is built as user code, then "@", then the message content:
            // user code "AB12" with content "example" gives "AB12@example". OnChange(null) and
            // Refresh run whether or not registration succeeded.
            if (obj.XactNetAddressRegisteredSuccessfully)
            {
                IsXactNetRegistered = true;
                XactNetAddress = $@"{((ICoreState)GlobalXm8StateWrapper.Xm8State).UserCode}@{obj.Content}";
                ShowSnackbar(RS.XACTNET_ADDRESS_NOW_REGISTERED(XactNetAddress));
            }
            OnChange(null);
            Refresh();
        }

        private async Task CheckXactNetRegistration()
        {
            try
            {
                // The flag reads true until the awaited check returns. If the check throws, the
                // flag stays true.
                IsXactNetRegistered = true;
                IsXactNetRegistered = await XactNetRegistrationModel.IsRegisteredOnXactNet();
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.Message);
                IsXactNetRegistered = true;
            }
        }

        private void LogoutHandler()
        {
            if (SyncButtonPresenter.Instance.IsSyncing())
            {
                ShowMessageBox(MessageType.Info, RS.PLEASE_ALLOW_JALTEREL_TO_FINISH);
                return;
            }

            // Logout happens only when the handler returns true. With no handler attached, the
            // comparison is false and nothing happens.
            if (RestartJalterelHandler?.Invoke(false, true) == true)
            {
                // Records whether an SSO identity token is present before signing out.
                DeviceSettings.Instance.SSOLoggedIn = !string.IsNullOrEmpty(DeviceSettings.Instance.SSOIdentityToken);
                Logout();
            }
        }

        private void ManageAccount()
        {
            IsOpen = false;
            string errorMessage;
            var url = Urls.GetUrl(GlobalXm8StateWrapper.Xm8State, UrlEnum.SSOAdmin, UrlPrefixEnum.DotNetSLM);
            var result = App.LaunchAppForFile(url, out errorMessage);
        }

        private static async void Logout()
        {
            var signOutModel = new SignOutModel(DeviceSettings.Instance);
            await signOutModel.SignOut();
            DashboardPresenter.Reset();
        }

        /// <summary>
        /// Returns false when the culture already matches, compared case-insensitively ("en-US"
        /// equals "en-us"), or when an estimate task is active or cannot safely close. In the
        /// blocked case the model is reverted to _oldLang and OnChange("") refreshes all bindings.
        /// </summary>
        private bool ChangeLanguage(string lang)
        {
            if (string.Compare(Cultures.Current, lang, StringComparison.OrdinalIgnoreCase) == 0)
                return false;

            if (ControlCenterSingleton.Instance.EstimateManager.IsTaskActive(out _)
                || !ControlCenterSingleton.Instance.EstimateManager.IsSafeToClose())
            {
                ShowMessageBox(MessageType.Info, RS.XM_UI_CC_MUST_CLOSE_UNSAVED, null, MessageBoxAutoId.ControlCenter_UserButton_ControlCenterMustBeClosed);
                _model.SelectedLanguage = _oldLang;
                OnChange("");
                return false;
            }

            // Saves the new language, resets the profile list and clears synced profiles before
            // the restart is queued.
            JalterelWindowModel.SetSelectingCulture(lang);
            Language.SaveLastLanguage(lang);
            DashboardPresenter.ResetProfileList();

            InstanceSettings.Instance.ClearSyncedProfiles();

            // The restart is queued on the UI dispatcher, so it runs after the SelectedLanguage
            // setter has finished rather than inside it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                RestartJalterelHandler?.Invoke(true, false);
            }));

            return true;
        }

        public void Dispose()
        {
            // Ends the subscription made in the constructor.
            _xactNetRegistrationComplete.Dispose();
        }
    }
}
