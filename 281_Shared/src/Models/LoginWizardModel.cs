/*
 * Drives the mobile login wizard around one SignInModel that the constructor seeds from
 * preferences, and fixes three flags at construction (previous login, same region, existing-user
 * local-only) that later decide the starting page, local login and deletion confirmation. Both
 * sign-in paths funnel their task through SignInAndGetInstances, which turns exceptions into a
 * SignInResult and records the country on success. InstancesModel is built lazily from the
 * instances the sign-in model holds. SignInResult carries either a login state or a network
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    /// <summary>
    /// Utility class that creates logic pipeline for use with the login wizard on mobile platforms.
    /// Determines whether different pages need to be shown to the user and whether that page should
    /// require the user to interact with it.
    /// </summary>
    public class LoginWizardModel
    {
        IPreferences _preferences;

        InstancesModel _instancesModel;

        /// <summary>
        /// Computed once in the constructor and not recomputed when ClearInstanceId later sets
        /// InstanceId to -1.
        /// </summary>
        bool _wasThereAPreviousLogin;
        bool _shouldLoginExistingUserLocalOnly;
        /// <summary>
        /// True when no country was recorded yet, or when the last and current country codes map to
        /// the same app region.
        /// </summary>
        bool _isLoggingInWithSameRegion;

        public SignInModel LoginModel { get; private set; }

        public InstancesModel InstancesModel
        {
            get
            {
                // If Instances is still null, RefreshInstancesModel builds nothing and this getter
                // returns null.
                if (_instancesModel == null)
                    RefreshInstancesModel();

                return _instancesModel;
            }
        }

        public List<InstanceResponse> Instances
        {
            get { return LoginModel.Instances; }
        }

        public int InstanceId
        {
            get { return _preferences.InstanceId; }
        }

        public LoginWizardModel(IPreferences preferences)
        {
            _preferences = preferences;
            LoginModel = new SignInModel(preferences);

            LoginModel.XidLogin = preferences.FendanexID;
            LoginModel.FederatedLogin = preferences.FederatedEmail;

            // Previous and current IDs start equal, so GetIsWrongUserAfterReauthentication is
            // false until a sign-in changes XidLogin.
            LoginModel.PreviousXidLogin = preferences.FendanexID;
            LoginModel.PreviousFederatedLogin = preferences.FederatedEmail;

            _wasThereAPreviousLogin = _preferences.InstanceId != -1;
            // Example: a null LastCountryCode yields true; two different countries in the same app
            // region also yield true.
            _isLoggingInWithSameRegion = _preferences.LastCountryCode == null ||
                Language.GetAppRegionFromCultureCountry(_preferences.LastCountryCode) == Language.GetAppRegionFromCultureCountry(_preferences.CurrentCountryCode);

            // Evaluated once with the flags above; later preference changes do not affect
            // ShouldLoginExistingUserLocalOnly.
            _shouldLoginExistingUserLocalOnly = !_preferences.UserLoggedOut && _preferences.IsLoggedIn && _isLoggingInWithSameRegion;
        }

        /// <summary>
        /// Used only for Unit Testing
        /// </summary>
        public LoginWizardModel()
        {
        }

        public bool GetIsWrongUserAfterReauthentication()
        {
            // Compares the ID set by the latest sign-in with the one read from preferences at
            // construction.
            return LoginModel.PreviousXidLogin != LoginModel.XidLogin;
        }

        /// <summary>
        /// Method for calling and handling exceptions from the LoginModel's SignInWithAccessToken.
        /// </summary>
        /// <returns></returns>
        public async Task<SignInResult> SignInWithToken(bool isRefreshingToken = false)
        {
            return await SignInAndGetInstances(LoginModel.SignInWithToken(isRefreshingToken));
        }

        /// <summary>
        /// Method for calling and handling exceptions from the LoginModel's SignIn with username and password.
        /// </summary>
        /// <returns></returns>
        public async Task<SignInResult> SignInWithUsernamePassword()
        {
            return await SignInAndGetInstances(LoginModel.SignIn());
        }

        /// <summary>
        /// The sign-in task is already started by the caller; awaiting it here is what lets this
        /// method catch its exceptions.
        /// </summary>
        private async Task<SignInResult> SignInAndGetInstances(Task<LoginState> signInAction)
        {
            try
            {
                var state = await signInAction;
                
                if (state == LoginState.LoggedIn)
                {
                    // Only a successful login records the country, so a failed attempt in a new
                    // region keeps the old one for the next region check.
                    _preferences.LastCountryCode = _preferences.CurrentCountryCode;
                }

                return new SignInResult(state);
            }
            catch (NetworkTaskException e)
            {
                // Other error types are not logged but are still returned in the result.
                if (e.Error == NetworkTaskException.ErrorType.Timeout)
                {
                    NetworkingLogger.NetworkingEnded(NetworkCall.Login, NetworkStatus.Timeout);
                }
                else if (e.Error == NetworkTaskException.ErrorType.Unauthorized)
                {
                    NetworkingLogger.NetworkingEnded(NetworkCall.Login, NetworkStatus.NotAuthorized);
                }
                // This result has State left at its default, since this constructor sets only the
                // exception.
                return new SignInResult(e);
            }
            catch(Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Info, MessageSensitivity.None, e.Message);
                // Reducing unexpected failures to LogInFailed lets AllowLocalLogin(state) still
                // offer a local login for them.
                return new SignInResult(LoginState.LogInFailed);
            }
        }

        public LoginContext GetStartingContext()
        {
            // Any one of these conditions sends the user to sign in; Splash is chosen only when no
            // FendanexID has been stored.
            if (!_preferences.IsLoggedIn || GlobalXm8StateWrapper.LoginRequired || !_preferences.GlobalDataSynced || !_isLoggingInWithSameRegion)
            {
                if (string.IsNullOrEmpty(_preferences.FendanexID))
                {
                    return LoginContext.Splash;
                }
                return LoginContext.Login;
            }

            if (!_preferences.HasPerformedInitialProfileSync)
            {
                return LoginContext.Profiles;
            }

            // Reached only when the user is logged in, synced, in the same region and has already
            // done the initial profile sync.
            return LoginContext.Error;
        }

        public bool HasUserPreviouslyLoggedIn()
        {
            return _wasThereAPreviousLogin && LoginModel.IsSameUser && !_preferences.UserLoggedOut && _isLoggingInWithSameRegion;
        }

        public bool AllowLocalLogin(LoginState state)
        {
            return state == LoginState.LogInFailed && AllowLocalLogin();
        }

        public bool AllowLocalLogin()
        {
            return _wasThereAPreviousLogin && LoginModel.IsSameUser && _isLoggingInWithSameRegion;
        }

        public bool RequiresDeleteUserInfoConfirmation()
        {
            // Given a previous login, this is exactly the opposite of AllowLocalLogin: a different
            // user or region needs confirmation before data is deleted.
            return (!LoginModel.IsSameUser || !_isLoggingInWithSameRegion) && _wasThereAPreviousLogin;
        }

        public bool ShouldLoginExistingUserLocalOnly()
        {
            return _shouldLoginExistingUserLocalOnly;
        }

        public bool ShouldPerformQuickLoginNoSync(bool localLogin)
        {
            // Example: logged in with LoginRequired set, or a local login, allows a quick login
            // only once global data has synced.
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

        /// <summary>
        /// Assembles the zero-based list to hand to the Instances page in order to do quick selection.
        /// </summary>
        public void RefreshInstancesModel()
        {
            if (Instances != null)
            {
                // The IDs array keeps the same order as the instances array passed alongside it.
                var ids = Instances.Select(instance => instance.Id).ToArray();
                _instancesModel = new InstancesModel(Instances.ToArray(), ids, _preferences);
            }
        }

        public void DeleteUserData()
        {
            GlobalXm8StateWrapper.ClearTablesForUser(_preferences.UserCode);
        }

        public async Task DeleteUserDataAsync()
        {
            // Runs the table clearing on a thread-pool thread; the user code is read when it runs,
            // not when this is called.
            await Task.Run(() => DeleteUserData());
        }

        public void ClearInstanceId()
        {
            // -1 is the value the constructor treats as no previous login.
            _preferences.InstanceId = -1;
        }
    }

    public class SignInResult
    {
        public LoginState State { get; }
        public NetworkTaskException NetworkTaskException { get; }

        public bool HasNetworkError => NetworkTaskException != null;

        // As 180's result named it (the desktop's LoginControlPresenter reads it); the enum default when there was no
        // network error, as 180's left it.
        public NetworkTaskException.ErrorType NetworkError => NetworkTaskException?.Error ?? default(NetworkTaskException.ErrorType);

        /// <summary>
        /// Each constructor sets only one of State or NetworkTaskException.
        /// </summary>
        public SignInResult(LoginState state)
        {
            State = state;
        }

        public SignInResult(NetworkTaskException nte)
        {
            NetworkTaskException = nte;
        }

        public SignInResult(NetworkTaskException.ErrorType errorType) : this(new NetworkTaskException(errorType, null))
        {
        }


        public string GetNetworkErrorText()
        {
            // Meaningful only when HasNetworkError is true, because the exception is dereferenced
            // without a null check.
            return SignInModel.GetTextForNetworkError(NetworkTaskException.Error);
        }
    }
}
