/*
 * Signs a user in through the user API and keeps the outcome in the injected preferences and the
 * shared network configuration. Most settings are pass-through properties over the preferences
 * object, so every read and write goes straight to it. SignIn and SignInWithToken first call the
 * inherited SignoutIfNecessary, send a request built by SetSignInData, and then apply the result
 * through HandleLoginResponse. SaveAuthInfoToPreferences later stores the login names, login state
 * and tokens. SyncUserRecordAsync and LoginExistingUser settle the logged-in flags against the
 * stored user record. Static helpers turn login and network error states into resource strings and
 * analytics events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Sys;
using Shared.Cryptography;
using Shared.Data;
using Shared.IoC;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.Errors;
using Shared.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;

namespace Shared.Models
{
    public class SignInModel : BaseNetworkModel
    {
        /// <summary>
        /// Stored in preferences; the setter also runs the S3 initialization again with a new
        /// CryptoFileSystem.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                return _preferences.BaseUrl;
            }
            set
            {
                _preferences.BaseUrl = value;
                // Runs on every assignment, including one that repeats the current value.
                NetworkFactoryInitializer.InitializeS3(new CryptoFileSystem());
            }
        }

        public bool IsCustomBaseUrl
        {
            get
            {
                return _preferences.IsCustomBaseUrl;
            }
            set
            {
                _preferences.IsCustomBaseUrl = value;
            }
        }

        public int RegionOverride
        {
            get
            {
                return _preferences.RegionOverride;
            }
            set
            {
                _preferences.RegionOverride = value;
            }
        }

        public int EnvironmentOverride
        {
            get
            {
                return _preferences.EnvironmentOverride;
            }
            set
            {
                _preferences.EnvironmentOverride = value;
            }
        }

        public string EnvironmentConfigXmlOverride
        {
            get
            {
                return _preferences.EnvironmentConfigXmlOverride;
            }
            set
            {
                _preferences.EnvironmentConfigXmlOverride = value;
            }
        }

        public string XidLogin { get; set; }

        public string FederatedLogin { get; set; }

        /// <summary>
        /// Earlier login names, compared with the current ones by IsSameUser.
        /// </summary>
        public string PreviousXidLogin { get; set; }

        public string PreviousFederatedLogin { get; set; }

        public OidcTokensResult OidcTokensResult { get; set; }

        /// <summary>
        /// Assigned only in the OK branch of HandleLoginResponse; while it is null,
        /// SaveAuthInfoToPreferences stops after saving the login names.
        /// </summary>
        LoginResult Xm8LoginResult { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Reading never returns a blank value: the getter first puts a new GUID in place of a
        /// null, empty or whitespace install ID. A blank value set here is replaced on the next
        /// read.
        /// </summary>
        public string DeviceId
        {
            get
            {
                CreateInstallIDIfNeeded();
                return _preferences.InstallId;
            }
            set
            {
                _preferences.InstallId = value;
            }
        }

        /// <summary>
        /// Holds -1 until something assigns it.
        /// </summary>
        int _newInstanceId = -1;
		public int NewInstanceId
		{
			get { return _newInstanceId; }
			set { _newInstanceId = value; }
		}

		/// <summary>
		/// True when any one of three pairs matches, ignoring case: current and previous XID,
		/// current and previous federated login, or current federated login and previous XID.
		/// Example: XidLogin null, FederatedLogin "A@x", PreviousXidLogin "a@X" gives true through
		/// the third pair. Null or empty values never match.
		/// </summary>
		public bool IsSameUser
		{
			get
			{
				return
					StringsMatchIgnoringCase(this.XidLogin, this.PreviousXidLogin) ||
					StringsMatchIgnoringCase(this.FederatedLogin, this.PreviousFederatedLogin) ||
					StringsMatchIgnoringCase(this.FederatedLogin, this.PreviousXidLogin);
			}
		}

        public bool IsLoggedIn
        {
            get { return _preferences.IsLoggedIn; }
            set { _preferences.IsLoggedIn = value; }
        }

        /// <summary>
        /// Null until a login or RefreshInstances supplies a list; it is always kept sorted by
        /// Name.
        /// </summary>
        public List<InstanceResponse> Instances { get; private set; }

        /// <summary>
        /// Asks for Estimator and velroFen instances, optionally narrowed to instanceId, and
        /// replaces Instances with the result. Any exception gives false and leaves the previous
        /// list in place.
        /// </summary>
        public async Task<bool> RefreshInstances(int? instanceId = null)
        {
            try
            {
                var instanceTypeList = new List<InstanceType> { InstanceType.Estimator, InstanceType.velroFen };
                var apiMethod = await NetworkApi.Resolve<IUserApi>().Execute(api => api.GetInstancesForCurrentUserByInstanceType(instanceTypeList, instanceId));
                SetInstances(apiMethod);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public SignInModel(IPreferences preferences)
            : base(preferences)
        {
        }

        public async Task<LoginState> SignIn()
        {
            // Throws ArgumentException before any network work when the XID or password is blank.
            ValidateUsernamePassword();

            var signedOut = await SignoutIfNecessary(false);
            // A failed sign-out of the earlier session ends the attempt with None, and no login
            // request is sent.
            if (false == signedOut)
            {
                return LoginState.None;
            }

            var apiMethod = NetworkApi.Resolve<IUserApi>();
            NetworkingLogger.NetworkingStarted(NetworkCall.Login);
            var loginResult = await apiMethod.Execute(api => api.SignIn(this.CreateSignInData()));

            // The response is applied before the logger is closed, so preferences already hold the
            // result when the call is logged as ended.
            HandleLoginResponse(loginResult);
            EndNetworkLogger(loginResult.Status);

            return loginResult.Status;
        }

        /// <summary>
        /// isRefreshingToken is passed to the sign-out and turns off deauth handling for the
        /// request. When it is true, Instances is left unchanged.
        /// </summary>
        public async Task<LoginState> SignInWithToken(bool isRefreshingToken)
        {
            var signedOut = await SignoutIfNecessary(isRefreshingToken);
            if (false == signedOut)
            {
                return LoginState.None;
            }

            // The bearer token is put in the common headers before the call so that the request
            // carries it.
            UpdateCommonHeaders(true);

            var apiMethod = NetworkApi.Resolve<IUserApi>();
            NetworkingLogger.NetworkingStarted(NetworkCall.Login);
            var loginResult = await apiMethod.Execute(api => api.SignInWithToken(this.CreateTokenSignInData()), handleDeauth: !isRefreshingToken);

            // Rebuilds the headers with no token once the call returns.
            UpdateCommonHeaders();

            HandleLoginResponse(loginResult, isRefreshingToken);
            EndNetworkLogger(loginResult.Status);

            return loginResult.Status;
        }

        /// <summary>
        /// Only OK counts as Completed; every other state, OnlineInstanceRequired included, is
        /// logged as Failed.
        /// </summary>
        static void EndNetworkLogger(LoginState loginState)
        {
            var networkStatus = LoginState.OK == loginState ? NetworkStatus.Completed : NetworkStatus.Failed;
            NetworkingLogger.NetworkingEnded(NetworkCall.Login, networkStatus);
        }

        void HandleLoginResponse(LoginResult loginResult, bool isRefreshingToken = false)
        {
            // Any state other than OK or OnlineInstanceRequired marks the user as logged out and
            // keeps nothing from the response.
            if (loginResult.Status != LoginState.OK && loginResult.Status != LoginState.OnlineInstanceRequired)
            {
                _preferences.UserLoggedOut = true;
                return;
            }

            if (false == isRefreshingToken)
            {
                var instances = loginResult.Instances;
                SetInstances(instances);
            }

            // OnlineInstanceRequired still stores the instances and the cookie, and only then
            // falls to the logged-out branch below.
            var authCookie = loginResult.AuthCookie;
            if (null != authCookie)
            {
                _preferences.AuthCookie = authCookie;
                // The cookie is written both to preferences and to the live network configuration,
                // so the two hold the same value.
                IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.AuthCookie = authCookie;
            }

            if (LoginState.OK == loginResult.Status)
            {
                _preferences.LastConnected = DateTime.Now;
                _preferences.LastLicenseCheck = DateTime.Now;
                Xm8LoginResult = loginResult;
            }
            else
            {
                _preferences.UserLoggedOut = true;
            }
        }

        /// <summary>
        /// OrderBy throws ArgumentNullException on a null sequence. Items with equal names keep
        /// their order from the response.
        /// </summary>
        void SetInstances(IEnumerable<InstanceResponse> instances)
        {
            this.Instances = instances.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Builds a new CommonHeaders object that copies the culture, device ID and instance ID,
        /// and sets only the token. The token is the OIDC access token when OidcTokensResult is
        /// set, otherwise the stored SSOToken. Example: OidcTokensResult null and SSOToken "abc"
        /// with useSSOToken true gives "bearer abc". With useSSOToken false the token is null.
        /// </summary>
        public void UpdateCommonHeaders(bool useSSOToken = false)
        {
            var networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
            var existingCommonHeaders = networkFactory.Configuration.CommonHeaders;
            var authToken = OidcTokensResult == null ? _preferences.SSOToken : OidcTokensResult.AccessToken;

            networkFactory.Configuration.CommonHeaders = new CommonHeaders
            {
				CultureCode = existingCommonHeaders.CultureCode,
				DeviceId = existingCommonHeaders.DeviceId,
				InstanceId = existingCommonHeaders.InstanceId,
				Token = useSSOToken ? $"bearer {authToken}" : null,
            };
        }

        void ValidateUsernamePassword()
        {
            if (string.IsNullOrWhiteSpace(XidLogin))
            {
                throw new ArgumentException("'xid' cannot be empty");
            }
            if (string.IsNullOrWhiteSpace(Password))
            {
                throw new ArgumentException("'password' cannot be empty");
            }
        }

        LoginCredentials CreateSignInData()
        {
            // The shared device fields are filled first, then the credentials are added on top.
            var signInData = new LoginCredentials();
            SetSignInData(signInData);
            signInData.XidLogin = this.XidLogin;
            signInData.Password = this.Password;
            return signInData;
        }

        BaseLoginRequestData CreateTokenSignInData()
        {
            var signInData = new BaseLoginRequestData();
            SetSignInData(signInData);
            return signInData;
        }

        /// <summary>
        /// Fills the device fields used by both login requests. It creates the install ID first so
        /// DeviceId is never blank, and sends an empty push ID as null.
        /// </summary>
        void SetSignInData(BaseLoginRequestData baseLoginRequestData)
        {
            CreateInstallIDIfNeeded();
            baseLoginRequestData.DeviceId = _preferences.InstallId;
            baseLoginRequestData.DeviceName = _preferences.DeviceName;
            baseLoginRequestData.OperatingSystem = _preferences.DeviceOSVersion;
            baseLoginRequestData.Platform = 3;
            baseLoginRequestData.PushId = (!string.IsNullOrEmpty(_preferences.PushId)) ? _preferences.PushId : null;
            baseLoginRequestData.AppVersion = _preferences.AppVersion;
            baseLoginRequestData.IsSandbox = _preferences.IsSandbox;
            baseLoginRequestData.CertOption = _preferences.PushCertOptions;
            // The same two instance types that RefreshInstances asks for.
            baseLoginRequestData.SupportedInstanceTypes = new List<InstanceType>
                {
                    InstanceType.Estimator,
                    InstanceType.velroFen
                };
        }

        void CreateInstallIDIfNeeded()
        {
            var iD = _preferences.InstallId;
            if (string.IsNullOrWhiteSpace(iD))
            {
                iD = Guid.NewGuid().ToString();
                _preferences.InstallId = iD;
            }
        }

        /// <summary>
        /// On success the fetched record replaces the stored one and is reloaded, and then
        /// LoadUserRec marks the user as logged in. A response with an error message returns false
        /// at once. Other failures are written to the console and return false. In both cases the
        /// logged-in flags are left unchanged.
        /// </summary>
        public async Task<bool> SyncUserRecordAsync()
        {
            bool success = false;

            var apiMethod = NetworkApi.Resolve<ISyncApi>();
            try
            {
                var response = await apiMethod.Execute(api => api.GetUserRecord());

                if (!string.IsNullOrEmpty(response.ErrorMessage))
                    return false;

                Data.GlobalXm8StateWrapper.UpdateUserRecAndReload(response.UserRecord);

                success = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in SignInModel.SyncUserRecordAsync: " + ex.Message);
            }

            LoadUserRec(success);
            return success;
        }

        public async Task<bool> UpdatePushIdAsync(string pushId)
        {
            // Stored before the request, so the new push ID stays in preferences even if the
            // request fails.
            _preferences.PushId = pushId;

            var apiMethod = NetworkApi.Resolve<IUserApi>();
            try
            {
                // Reading DeviceId here may create and store a new install ID.
                await apiMethod.Execute(api => api.UpdatePushId(DeviceId, pushId, string.Empty));
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in SignInModel.UpdatePushIdAsync: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sets IsLoggedIn and UserLoggedOut as opposites, both taken from whether the stored user
        /// record matches the preferences.
        /// </summary>
        public bool LoginExistingUser()
        {
            var success = UserRecMatchesInfoInPreferences(Data.GlobalXm8StateWrapper.Xm8State.CoreTables.User);
            this._preferences.IsLoggedIn = success;
            this._preferences.UserLoggedOut = !success;

            return success;
        }

        public void SaveAuthInfoToPreferences()
		{
			// The login names are saved even when no login result is held.
			_preferences.FendanexID = this.XidLogin;
			_preferences.FederatedEmail = this.FederatedLogin;

            if (null == Xm8LoginResult)
            {
                return;
            }

			_preferences.IsLoggedIn = Xm8LoginResult.Status == LoginState.OK;

			if (_preferences.IsLoggedIn)
			{
				_preferences.LastConnected = DateTime.Now;
				_preferences.LastLicenseCheck = DateTime.Now;
			}

            // Tokens are saved only when an OIDC result is present.
            if (OidcTokensResult == null)
                return;

            SaveAuthTokensToPreferences();
        }

        /// <summary>
        /// Requires OidcTokensResult to be set; when it is null this throws NullReferenceException.
        /// </summary>
        public void SaveAuthTokensToPreferences()
        {
            _preferences.SSOToken = OidcTokensResult.AccessToken;
            _preferences.SSORefreshToken = OidcTokensResult.RefreshToken;
            _preferences.SSOIdentityToken = OidcTokensResult.IdentityToken;
		}

        /// <summary>
        /// Three conditions must all hold: a matching record with a UserDoc exists, IsSameUser is
        /// true, and the UserCode in preferences equals the record's UserID, ignoring case.
        /// </summary>
        bool UserRecMatchesInfoInPreferences(IUser userTable)
        {
            UserRecord userRecord = GetUserRecord(userTable);
            return userRecord?.UserDoc != null && IsSameUser && StringsMatchIgnoringCase(_preferences.UserCode, userRecord.UserDoc.UserID);
        }

        UserRecord GetUserRecord(IUser userTable)
        {
            UserRecord userRecord = null;

            List<UserRecord> userRecords = GetUserRecords(userTable);
            if (userRecords != null && userRecords.Count > 0)
                userRecord = userRecords.SingleOrDefault(record => StringsMatchIgnoringCase(_preferences.UserCode, record.UserDoc.UserID));

            return userRecord;
        }

        /// <summary>
        /// A null table gives a null list, and the caller treats that the same as an empty one.
        /// </summary>
        static List<UserRecord> GetUserRecords(IUser userTable)
        {
            List<UserRecord> userRecords = null;

            if (userTable != null)
            {
                userTable.GetRecs(out userRecords);
            }

            return userRecords;
        }

		/// <summary>
		/// Changes state only on success; false leaves every flag unchanged.
		/// </summary>
		void LoadUserRec(bool success)
		{
			if (success)
			{
				_preferences.FendanexID = this.XidLogin;
				IsLoggedIn = true;
                _preferences.UserLoggedOut = false;
            }
        }

        /// <summary>
        /// Either value null or empty gives false, so two empty strings do not match. Example:
        /// "Abc" and "aBC" both lower to "abc" and match. ToLower uses the current culture.
        /// </summary>
        static bool StringsMatchIgnoringCase(string one, string two)
        {
            return !string.IsNullOrEmpty(one) && !string.IsNullOrEmpty(two) && one.ToLower() == two.ToLower();
        }

        /// <summary>
        /// Maps a failed login state to a resource message. All four user-name and password states
        /// share INVALID_USER_OR_PASSWORD. Any state not listed, OK included, falls to
        /// LOGIN_FAILURE.
        /// </summary>
        public static string GetMessageForInstancesProblem(LoginState state)
        {
            string message;

            switch (state)
            {
                case LoginState.AvailableLicensesExceeded:
                    message = RS.AVAILABLE_LICENSES_EXCEEDED;
                    break;
                case LoginState.CompanyTermDateExpired:
                case LoginState.NoSubExpiredOnDateUNUSED:
                    message = RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE;
                    break;
                case LoginState.CompanyAccountDisabled:
                    message = RS.COMPANY_ACCOUNT_DISABLED;
                    break;
                case LoginState.UserNameNotFoundUNUSED:
                    message = RS.INVALID_USER_OR_PASSWORD;
                    break;
                case LoginState.PasswordIncorrectUNUSED:
                    message = RS.INVALID_USER_OR_PASSWORD;
                    break;
                case LoginState.PasswordIncorrect:
                    message = RS.INVALID_USER_OR_PASSWORD;
                    break;
                case LoginState.UserNameNotFound:
                    message = RS.INVALID_USER_OR_PASSWORD;
                    break;
                case LoginState.PasswordExpired:
                    message = RS.PASSWORD_EXPIRED;
                    break;
                case LoginState.FendanexIDNeedsEmailVerification:
                    message = RS.FENDANEX_ID_NEEDS_EMAIL_VERIFICATION;
                    break;
                case LoginState.XIDIsZero:
                    message = RS.XID_IS_ZERO;
                    break;
                case LoginState.XIDServerNotFunctioning:
                    message = RS.XID_SERVER_NOT_FUNCTIONING;
                    break;
                case LoginState.PasswordComplexityNotMet:
                    message = RS.PASSWORD_COMPLEXITY_NOT_MET;
                    break;
                case LoginState.ExceededMaxLoginAttempts:
                    message = RS.EXCEEDED_MAX_LOGIN_ATTEMPTS;
                    break;
                case LoginState.InvalidIPRange:
                    message = RS.INVALID_IP_RANGE;
                    break;
                case LoginState.FailedToGetXIDLock:
                    message = RS.FAILED_TO_GET_XID_LOCK;
                    break;
                case LoginState.BadInput:
                    message = RS.BAD_INPUT;
                    break;
                case LoginState.OnlineInstanceRequired:
                    message = RS.ONLINE_INSTANCE_REQUIRED;
                break;
            case LoginState.NewerVersionRequired:
                    message = RS.NEWER_VERSION_MSG;
                break;
            default:
                    message = RS.LOGIN_FAILURE;
                    break;
            }

            return message;
        }

        /// <summary>
        /// Only the two expiry states and OnlineInstanceRequired have a title; every other state
        /// gets an empty string.
        /// </summary>
        public static string GetTitleForInstancesProblem(LoginState state)
        {
            switch (state)
            {
                case LoginState.CompanyTermDateExpired:
                case LoginState.NoSubExpiredOnDateUNUSED:
                    return RS.ACCOUNT_EXPIRED;
                case LoginState.OnlineInstanceRequired:
                    return RS.INSTANCE_REQUIRED;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the expiry states and OnlineInstanceRequired send an analytics event; every other
        /// state is ignored.
        /// </summary>
        public static void LogLoginError(LoginState state)
        {
            switch (state)
            {
                case LoginState.CompanyTermDateExpired:
                case LoginState.NoSubExpiredOnDateUNUSED:
                    Logging.AnalyticsLogging.FeatureLogging.LoginLogger.AccountExpired();
                    break;
                case LoginState.OnlineInstanceRequired:
                    Logging.AnalyticsLogging.FeatureLogging.LoginLogger.NoInstances();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Error types not listed, including ones added later, fall back to
        /// UNABLE_CONNECT_INTERNET.
        /// </summary>
        public static string GetTextForNetworkError(NetworkTaskException.ErrorType error)
        {
            string returnStr;

            switch (error)
            {
                case NetworkTaskException.ErrorType.NoInternet:
                    returnStr = RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET;
                    break;
                case NetworkTaskException.ErrorType.Timeout:
                    returnStr = RS.SERVER_COMMUNICATION_ERROR_TIMEOUT;
                    break;
                case NetworkTaskException.ErrorType.InvalidUserNamePassword:
                    returnStr = RS.LOGIN_FAILURE;
                    break;
                case NetworkTaskException.ErrorType.SslException:
                    returnStr = RS.SERVER_COMMUNICATION_ERROR_SSL;
                    break;
                default:
                    returnStr = RS.UNABLE_CONNECT_INTERNET;
                    break;
            }

            return returnStr;
        }
    }
}
