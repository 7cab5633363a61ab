using System;
using Android.App;
using Android.Arch.Lifecycle;
using Core.Sys;
using Shared;
using Shared.Data;
using Shared.Forms.Database;
using Shared.IoC;
using Shared.Logging;
using Shared.Models;
using Shared.Networking.Config;
using Shared.Notifications;
using Shared.Res;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using System.Threading.Tasks;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Networking;
using EldeRex.Login.ViewModels.Data;
using System.Collections.Generic;

namespace EldeRex.Login.ViewModels
{
    /// <summary>
    /// View model for the login screen; results go out as single-fire live events so a screen
    /// rotation does not replay a completed login or error.
    /// </summary>
    public class LoginViewModel : AndroidViewModel
    {
        private readonly SingleLiveEvent<UserInstanceSelectionError> _onUserInstanceSelectionError = new SingleLiveEvent<UserInstanceSelectionError>();
        private readonly SingleLiveEvent<LoginContext> _onLoginCompleted = new SingleLiveEvent<LoginContext>();
        private readonly SingleLiveEvent _onChangeInstanceRequested = new SingleLiveEvent();
        private readonly SingleLiveEvent _onDeleteRequested = new SingleLiveEvent();
        private readonly SingleLiveEvent<string> _onFailureMessage = new SingleLiveEvent<string>();
        private readonly SingleLiveEvent<LoginState> _onGetInstancesFailure = new SingleLiveEvent<LoginState>();

        private LoginWizardModel _model;

        public ILiveData<UserInstanceSelectionError> OnUserInstanceSelectionError => _onUserInstanceSelectionError;
        public ILiveData<LoginContext> OnLoginCompleted => _onLoginCompleted;
        public ILiveData OnChangeInstanceRequested => _onChangeInstanceRequested;
        public ILiveData OnDeleteRequested => _onDeleteRequested;
        public ILiveData<string> OnFailureMessage => _onFailureMessage;
        public ILiveData<LoginState> OnGetInstancesFailure => _onGetInstancesFailure;

        public AndroidSingleSignOnUtil SsoUtil { get; set; }
        public string IdentityToken => _model?.LoginModel?.OidcTokensResult?.IdentityToken;
        public bool? AllowLocalLogin => _model?.AllowLocalLogin();
        /// <summary>
        /// Returns -1 when the saved instance id is not in the list; throws if the model has no
        /// instances loaded.
        /// </summary>
        public int SelectedInstancePosition => _model.LoginModel.Instances.FindIndex(instance => instance.Id == Preferences.Instance.InstanceId);
        public LoginContext StartingContext => _model.GetStartingContext();
        public bool HasGlobalDataSynced => _model.HasGlobalDataSynced();

        public LoginViewModel(Application application) : base(application)
        {
            SsoUtil = new AndroidSingleSignOnUtil();
            _model = new LoginWizardModel(Preferences.Instance);
        }

        public void ResetSsoUtil()
        {
            SsoUtil = new AndroidSingleSignOnUtil();
        }

        public void SetFederatedLogin(string emailAddress)
        {
            _model.LoginModel.FederatedLogin = emailAddress;
        }

        public void SetXidLogin(string emailAddress)
        {
            _model.LoginModel.XidLogin = emailAddress;
        }

        private bool IsSameUserAndInstance()
        {
            return _model.InstancesModel.IsSameInstanceAfterSave
                && _model.LoginModel.IsSameUser;
        }

        private async Task SaveInstance()
        {
            if (_model?.InstancesModel != null)
            {
                await _model.InstancesModel.SaveInstanceChoiceAsync();
            }
        }

        /// <summary>
        /// async void because the screen calls it as a dialog callback; exceptions here are not
        /// observed by the caller.
        /// </summary>
        public async void OnDeletePreviousUsersDataConfirmed()
        {
            await DeleteUserDataAsync(_model);
            // Runs only after the wipe finishes, so instance selection never starts against the
            // old user's data.
            CheckInstanceCountAsync();
        }

        public Task<DataResult> ProcessLoginResponseAsync(string dataString)
        {
            return SsoUtil.ProcessLoginResponseAsync(dataString, _model.LoginModel);
        }

        public Task<DataResult> GetLogoutUrlAsync(string identityToken)
        {
            return SsoUtil.GetLogoutUrlAsync(identityToken);
        }

        public Task<DataResult> GetLoginUrlAsync(string emailAddress)
        {
            return SsoUtil.GetLoginUrlAsync(emailAddress);
        }

        public List<Tuple<string, string>> GetInstanceList()
        {
            var instances = _model.Instances;
            var instanceList = new List<Tuple<string, string>>();
            foreach (var instance in instances)
            {
                instanceList.Add(new Tuple<string, string>(instance.Name, GetInstanceTypeDisplayString(instance)));
            }

            return instanceList;
        }

        public async Task LoginExistingUser(bool forceLocalLogin = false)
        {
            var success = true;
            var message = string.Empty;
            // A forced offline login for a user who is not the previous one fails with the
            // no-network message, since there is no local record to log into.
            if (forceLocalLogin || _model.ShouldLoginExistingUserLocalOnly())
            {
                success = _model.LoginModel.LoginExistingUser();

                if (!success)
                {
                    message = forceLocalLogin && !_model.LoginModel.IsSameUser
                        ? RS.ERROR_NO_NETWORK_NO_NEW_USER
                        : RS.LOGIN_FAILED;
                }
            }

            // With no local-only path, success stays true and the online sign-in result is
            // trusted.
            await LoginCompleted(success, message, forceLocalLogin);
        }

        private async Task LoginCompleted(bool success, string message, bool forceLocalLogin)
        {
            if (success)
            {
                // The user record is synced before auth info is saved and the queue started, so
                // queued work runs as the right user.
                await _model.LoginModel.SyncUserRecordAsync();

                IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();

                _model.LoginModel.SaveAuthInfoToPreferences();

                // Notification download failures are logged and swallowed so they never block
                // login.
                try
                {
                    var qHandler = new NotificationModel(GlobalXm8StateWrapper.Xm8State, new NotificationQueueHandler());
                    await qHandler.DownloadRemoteNotificationsAsync();
                }
                catch (Shared.Networking.Errors.NetworkTaskException e)
                {
                    Android.Util.Log.Info("SelectInstanceFragment", "Error downloading notifications " + e.Message);
                }

                if (_model.ShouldPerformQuickLoginNoSync(forceLocalLogin))
                {
                    _onLoginCompleted.PostValue(LoginContext.Finish);
                }
                else if (!IsSameUserAndInstance() || !HasGlobalDataSynced
                        || !Preferences.Instance.HasPerformedInitialProfileSync)
                {
                    _onLoginCompleted.PostValue(LoginContext.Profiles);
                }
                else if (IsSameUserAndInstance())
                {
                    _onLoginCompleted.PostValue(LoginContext.Finish);
                }
            }
            else
            {
                _onUserInstanceSelectionError.PostValue(new UserInstanceSelectionError
                {
                    Message = message ?? RS.LOGIN_FAILED
                });
            }
        }

        public void ChangeInstance()
        {
            // Wipe, save, then log in must run in this order: saving first would have the wipe
            // clear the new instance id.
            Task.Run(async () => {
                await DeleteUserDataAsync(_model);
                await SaveInstance();
                await LoginExistingUser();
            }).SafeContinueWith();
        }

        public async Task SignInAndGetInstancesAsync()
        {
            var result = _model == null ? new SignInResult(LoginState.None) : await _model.SignInWithToken();
            await SignInAndGetInstancesFinishedAsync(result);
        }

        public void StartInstanceSelection(int instancePosition)
        {
            var response = SelectInstance(instancePosition);
            FinishInstanceSelectionAsync(response);
        }

        /// <summary>
        /// Zero instances posts nothing here; the caller reports that case before reaching this.
        /// </summary>
        private void CheckInstanceCountAsync()
        {
            if (_model.Instances.Count > 1)
            {
                _onLoginCompleted.PostValue(LoginContext.Instances);
            }
            else if (_model.Instances.Count == 1)
            {
                var response = SelectInstance(0);
                FinishInstanceSelectionAsync(response);
            }
        }

        private InstanceResponse SelectInstance(int instancePosition)
        {
            _model.RefreshInstancesModel();
            // Throws if the position is outside the refreshed instance list.
            var response = _model.Instances[instancePosition];
            _model.InstancesModel.ChosenInstanceId = response.Id;

#if false // 281's InstancesModel never raises OnInstanceTypeChanged: 015's InstanceResponse carries no instance type.
            // Switching instance type rewrites the base URL between the two services from the
            // saved one, after saving auth info so the preference is current.
            _model.InstancesModel.OnInstanceTypeChanged = instanceType =>
            {
                _model.LoginModel.SaveAuthInfoToPreferences();

                _model.LoginModel.BaseUrl = instanceType == InstanceType.XactContentsService
                    ? MobileLoginUtil.GetXactContentsBaseUrlFromXm8BaseUrl(Preferences.Instance.BaseUrl)
                    : MobileLoginUtil.GetXm8BaseUrlFromXactContentsBaseUrl(Preferences.Instance.BaseUrl);
            };
#endif
            return response;
        }
        private void FinishInstanceSelectionAsync(InstanceResponse response)
        {
            // An invalid status stops here without saving the instance or logging in.
            if (!InstancesModel.IsInstanceStatusValid(response.Status))
            {
                _onUserInstanceSelectionError.PostValue(new UserInstanceSelectionError
                {
                    Status = response.Status,
                    Message = response.StatusMessage
                });

                return;
            }

            var isSameUser = _model.LoginModel.IsSameUser;
            var isSameInstance = _model.InstancesModel.IsSameInstanceAsPrevious;

            // Same user on a different instance asks the screen to confirm a data wipe first.
            if (isSameUser && !isSameInstance)
            {
                _onChangeInstanceRequested.PostValue();
            }
            else
            {
                Task.Run(async () => {
                    await SaveInstance();
                    await LoginExistingUser();
                }).SafeContinueWith();
            }
        }

        /// <summary>
        /// When confirmation is needed the screen is asked and the wipe waits for
        /// OnDeletePreviousUsersDataConfirmed.
        /// </summary>
        private async Task DeleteUserDataAsync(bool confirmDelete)
        {
            if (confirmDelete)
            {
                _onDeleteRequested.PostValue();
            }
            else
            {
                await DeleteUserDataAsync(_model);
                CheckInstanceCountAsync();
            }
        }

        private async Task SignInAndGetInstancesFinishedAsync(SignInResult result)
        {
            if (result == null)
            {
                _onFailureMessage.PostValue(RS.LOGIN_FAILURE);
                return;
            }

            // A network error is shown only when certificate pinning did not fail; a pinning
            // failure goes on to the state checks.
            if (result.HasNetworkError && !CertificatePinningValidator.CertificatePinningFailed)
            {
                _onFailureMessage.PostValue(result.GetNetworkErrorText());
                return;
            }

            if (_model == null)
            {
                _onGetInstancesFailure.PostValue(LoginState.None);
                return;
            }

            // Returning users skip instance selection and go local-only when there is no
            // connection.
            if (_model.HasUserPreviouslyLoggedIn()) // If user has logged in previously
            {
                //If network connection is not available then login local
                await LoginExistingUser(!NetworkConnectionState.Instance.HasInternetConnection);
            }
            else if (_model.AllowLocalLogin(result.State))
            {
                await LoginExistingUser(forceLocalLogin: true);
            }
            else if (result.State == LoginState.LoggedIn)
            {
                if (_model.Instances.Count == 0)
                {
                    _onGetInstancesFailure.PostValue(LoginState.NoInstanceFound);
                    return;
                }

                if (_model.RequiresDeleteUserInfoConfirmation())
                {
                    // A confirmation prompt is shown only when a previous ID is stored; otherwise
                    // the wipe runs silently.
                    await DeleteUserDataAsync(!string.IsNullOrEmpty(Preferences.Instance.FendanexID));
                }
                else
                {
                    CheckInstanceCountAsync();
                }
            }
            else
            {
                _onGetInstancesFailure.PostValue(result.State);
            }
        }

        private async Task DeleteUserDataAsync(LoginWizardModel model)
        {
            // Queues and preferences are still cleared when the model is null.
            if (model != null)
            {
                await model.DeleteUserDataAsync();

                model.ClearInstanceId();
            }

            new FormTemplatesDAO().ClearDatabase();

            IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().ClearQueue();
            IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().ClearQueue();
            IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>().ClearQueue();
            // Queue deletion errors are logged so the preference reset below still runs.
            try
            {
                QueueInitializer.Instance.DeleteQueue();
            }
            catch (Exception ex)
            {
                IoCContainer.Instance?.Resolve<IMobileLogger>()?.LogException(ex);
            }

            // Resetting these flags makes the next login do a full data sync.
            Preferences.Instance.GlobalDataSynced = false;
            Preferences.Instance.IsLoggedIn = false;
            Preferences.Instance.UserLoggedOut = true;
            Preferences.Instance.SyncedProfileCodes = new string[] { };
        }

        private string GetInstanceTypeDisplayString(InstanceResponse instance)
        {
#if false // 015's InstanceResponse carries no instance type, so no XactContents instance is told apart.
            if (instance.InstanceType == InstanceType.XactContentsService)
            {
                return Ixrerio.Data.Res.RS.XACTCONTENTS;
            }
#endif

            // Other instance types show no type label.
            return string.Empty;
        }
    }
}
