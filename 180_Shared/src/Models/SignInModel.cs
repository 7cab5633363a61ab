/*
 * Turns sign-in attempts into results and decides how the login flow starts, based on stored
 * preferences. SignInResult holds either a LoginState or a network error type. LoginWizardModel
 * wraps a SignInModel seeded with the stored login IDs. At construction it computes once whether a
 * previous login exists, whether the region still matches the last successful login, and whether
 * an existing user may log in locally only. Those flags, together with live preference reads,
 * drive the choice of starting screen and the local-login decisions. Both sign-in entry points go
 * through one wrapper that maps exceptions to results and records the country code after a valid
 * login.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.Interfaces;
using Shared.Networking;
using Shared.Util;
using Shared.IoC;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using Shared.Networking.Errors;
using Shared.Data;
using Core.Data;
using System.Threading;
using Shared.Managers;
using Shared.Xm8Operations;

namespace Shared.Models
{
    /// <summary>
    /// Only the error-type constructor sets HasNetworkError, and it leaves State at its default.
    /// HasNetworkError is therefore what tells an error result from a state result.
    /// </summary>
    public class SignInResult
    {
        private bool _hasNetworkError;

        public LoginState State { get; set; }

        public NetworkTaskException.ErrorType NetworkError { get; set; }

        public bool HasNetworkError
        {
            get { return _hasNetworkError; }
        }

        public SignInResult(LoginState state)
        {
            State = state;
        }

        public SignInResult(NetworkTaskException.ErrorType errorType)
        {
            _hasNetworkError = true;
            NetworkError = errorType;
        }

        public string GetNetworkErrorText()
        {
            return SignInModel.GetTextForNetworkError(NetworkError);
        }
    }

    public class LoginWizardModel
    {
        private IPreferences _preferences;

        private bool _wasThereAPreviousLogin;
        private bool _shouldLoginExistingUserLocalOnly;
        private bool _isLoggingInWithSameRegion;

        public SignInModel LoginModel { get; private set; }

        public InstancesModel InstancesModel { get; private set; }

        public List<InstanceResponse> Instances
        {
            get { return LoginModel.Instances; }
        }

        public int InstanceId
        {
            get { return _preferences.InstanceId; }
        }

        /// <summary>
        /// Current and previous login IDs come from the same preferences, so
        /// GetIsWrongUserAfterReauthentication stays false until LoginModel.XidLogin is changed. A
        /// null LastCountryCode counts as the same region. Otherwise the app regions of the last
        /// and current country codes are compared. InstanceId -1 means there was no previous login,
        /// which matches ClearInstanceId. All three flags are fixed at construction and do not
        /// follow later preference changes.
        /// </summary>
        public LoginWizardModel(IPreferences preferences)
        {
            _preferences = preferences;
            
            LoginModel = new SignInModel(preferences);
            LoginModel.XidLogin = preferences.FendanexID;
            LoginModel.FederatedLogin = preferences.FederatedEmail;

            LoginModel.PreviousXidLogin = preferences.FendanexID;
            LoginModel.PreviousFederatedLogin = preferences.FederatedEmail;

            // Ensure users are forced to sign in if they change their region to one with a
            // different login URL
            _isLoggingInWithSameRegion = _preferences.LastCountryCode == null || // Allow the user to continue if the app upgrades from an older version
                Language.GetAppRegionFromCultureCountry(_preferences.LastCountryCode) == // Or if the new region matches the region with which they last logged in
                    Language.GetAppRegionFromCultureCountry(_preferences.CurrentCountryCode);
            _wasThereAPreviousLogin = !(_preferences.InstanceId == -1);
            _shouldLoginExistingUserLocalOnly = !_preferences.UserLoggedOut && _preferences.IsLoggedIn && _isLoggingInWithSameRegion;
        }

        /// <summary>
        /// Leaves _preferences and LoginModel unset, so members that read them cannot be used on an
        /// instance built this way.
        /// </summary>
        public LoginWizardModel()
        {
            // is used to create an empty login model for the login view model
        }

        public bool GetIsWrongUserAfterReauthentication()
        {
            return LoginModel.PreviousXidLogin != LoginModel.XidLogin;
        }
                        
        public async Task<SignInResult> SignInWithToken(bool isRefreshingToken = false)
        {
            return await SignInAndGetInstances(LoginModel.SignInWithToken(isRefreshingToken));
        }

        public async Task<SignInResult> SignInWithUsernamePassword()
        {
            return await SignInAndGetInstances(LoginModel.SignIn());
        }
        
        /// <summary>
        /// The sign-in task has already started and is awaited here. A Valid result copies
        /// CurrentCountryCode into LastCountryCode, which lets the next region check pass. A
        /// NetworkTaskException becomes an error result, and Timeout or NotAuthorized are also
        /// recorded with NetworkingLogger. Any other exception is logged and becomes
        /// CouldNotConnect, the only state that AllowLocalLogin(state) can accept.
        /// </summary>
        private async Task<SignInResult> SignInAndGetInstances(Task<LoginState> signInAction)
        {
            try
            {
                var result = await signInAction;
                if (result == LoginState.Valid)
                {
                    _preferences.LastCountryCode = _preferences.CurrentCountryCode;
                }
                return new SignInResult(result);
            }
            catch (NetworkTaskException e)
            {
                if (e.Error == NetworkTaskException.ErrorType.Timeout)
                {
                    NetworkingLogger.NetworkingEnded(NetworkCall.Login, NetworkStatus.Timeout);
                }
                else if (e.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    NetworkingLogger.NetworkingEnded(NetworkCall.Login, NetworkStatus.NotAuthorized);
                }
                return new SignInResult(e.Error);
            }
            catch (Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Info, MessageSensitivity.None, e.Message);

                return new SignInResult(LoginState.CouldNotConnect);
            }
        }

        public LoginContext GetStartingContext()
        {
            // If the user is not logged in, a login is required, global data is not synced, or the
            // region changed, the flow starts at Splash when there was no previous login and at
            // Login otherwise. If all of those checks pass but the first profile sync has not run,
            // it starts at Profiles. Otherwise it returns Error.
            if (!_preferences.IsLoggedIn || GlobalXm8StateWrapper.LoginRequired ||
                !_preferences.GlobalDataSynced || !_isLoggingInWithSameRegion)
            {
                if (!WasThereAPreviousLogin())
                {
                    return LoginContext.Splash;
                }
                else
                {
                    return LoginContext.Login;
                }
            }
            else if (!_preferences.HasPerformedInitialProfileSync)
            {
                return LoginContext.Profiles;
            }
            else
            {
                return LoginContext.Error;
            }
        }

        public bool HasUserPreviouslyLoggedIn()
        {
            return
                _wasThereAPreviousLogin && LoginModel.IsSameUser && !_preferences.UserLoggedOut && _isLoggingInWithSameRegion;
        }

        public bool AllowLocalLogin(LoginState state)
        {
            return state == LoginState.CouldNotConnect && AllowLocalLogin();
        }

        public bool AllowLocalLogin()
        {
            return
                _wasThereAPreviousLogin && LoginModel.IsSameUser && _isLoggingInWithSameRegion;
        }

        public bool RequiresDeleteUserInfoConfirmation()
        {
            return ((!LoginModel.IsSameUser || !_isLoggingInWithSameRegion) && _wasThereAPreviousLogin);
        }

        public bool ShouldLoginExistingUserLocalOnly()
        {
            return _shouldLoginExistingUserLocalOnly;
        }

        // If there was a previous successful login, and the login state is good then we don't need to drain the
        // Sync Manager queue, so we can just quickly log-in and go directly to the browser/local download screens.
        public bool ShouldPerformQuickLoginNoSync(bool localLogin)
        {
            // True when global data has synced and either a local login was requested, or the user
            // is logged in while the global state still requires login. For example, localLogin
            // true with GlobalDataSynced true gives true even when IsLoggedIn is false.
            return ((_preferences.IsLoggedIn && GlobalXm8StateWrapper.LoginRequired) || localLogin) && HasGlobalDataSynced();
        }

        public bool HasGlobalDataSynced()
        {
            return _preferences.GlobalDataSynced;
        }

        public bool WasThereAPreviousLogin()
        {
            return _wasThereAPreviousLogin;
        }

        public void RefreshInstancesModel()
        {
            // Each instance's Id is passed as its state code, in the same order as the instances.
            int[] instanceStateCodes = Instances.Select(instance => instance.Id).ToArray();
            InstancesModel = new InstancesModel(Instances.ToArray(), instanceStateCodes, _preferences);
        }

        public void DeleteUserData()
        {
            GlobalXm8StateWrapper.ClearTablesForUser(_preferences.UserCode);
        }

        public async Task DeleteUserDataAsync()
        {
            // Runs the table clearing on a thread-pool thread, so the caller's thread is not
            // blocked.
            await Task.Run(() => DeleteUserData());
        }

        public void ClearInstanceId()
        {
            _preferences.InstanceId = -1;
        }

    }
}
