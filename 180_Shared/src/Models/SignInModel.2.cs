/*
 * Drives user sign-in against the user API, by password or by bearer token, and keeps the outcome
 * in the injected preferences and the shared network configuration. Both sign-in paths first sign
 * out through SignoutIfNecessary and send device details built by SetSignInData. They then pass
 * the reply to HandleLoginResponse, which stores instances, the auth cookie and, on success, the
 * login result. SaveAuthInfoToPreferences relies on that stored result, so it saves login state
 * and tokens only after a successful sign-in on the same instance. Static helpers turn login
 * states and network error types into resource strings, titles and log events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Cryptography;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.Errors;
using Shared.Res;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
	public class SignInModel : BaseNetworkModel
	{
		#region Properties
		// General Preferences
		public string BaseUrl
		{
			get => _preferences.BaseUrl;
			set
			{
				_preferences.BaseUrl = value;
				// Every assignment, even of an unchanged URL, re-runs InitializeS3 with a fresh
				// CryptoFileSystem. It runs after the preference is written, so the new value is
				// already stored when it runs.
				Networking.Config.NetworkFactoryInitializer.InitializeS3(new CryptoFileSystem());
			}
		}

		public int RegionOverride
		{
			get => _preferences.RegionOverride;
			set => _preferences.RegionOverride = value;
		}

		public int EnvironmentOverride
		{
			get => _preferences.EnvironmentOverride;
			set => _preferences.EnvironmentOverride = value;
		}

		public string EnvironmentConfigXmlOverride
		{
			get => _preferences.EnvironmentConfigXmlOverride;
			set => _preferences.EnvironmentConfigXmlOverride = value;
		}

		// Login Preferences

		public string XidLogin
		{ get; set; }

		public string FederatedLogin
		{ get; set; }

		public string PreviousXidLogin
		{ get; set; }

		public string PreviousFederatedLogin
		{ get; set; }

		public OidcTokensResult OidcTokensResult
		{ get; set; }

		/// <summary>
		/// Holds the last successful login reply. Only HandleLoginResponse sets it, and
		/// SaveAuthInfoToPreferences reads it.
		/// </summary>
		private LoginResult Xm8LoginResult
		{ get; set; }

		public string Password
		{ get; set; }

		public string DeviceId
		{
			get
			{
				// Reading the device id first creates and stores a GUID install id when none is
				// stored, so the getter does not return a blank id from empty preferences.
				CreateInstallIDIfNeeded();
				return _preferences.InstallId;
			}
			set => _preferences.InstallId = value;
		}

		/// <summary>
		/// Starts at -1 until a caller assigns it; nothing in this class reads it.
		/// </summary>
		private int _newInstanceId = -1;
		public int NewInstanceId
		{
			get => _newInstanceId;
			set => _newInstanceId = value;
		}

		/// <summary>
		/// True when any of the three pairs match ignoring case. The third pair lets a user who
		/// last signed in by xid count as the same user when signing in federated under the same
		/// name. Null or empty values never match.
		/// </summary>
		public bool IsSameUser => StringsMatchIgnoringCase(XidLogin, PreviousXidLogin)
			|| StringsMatchIgnoringCase(FederatedLogin, PreviousFederatedLogin)
			|| StringsMatchIgnoringCase(FederatedLogin, PreviousXidLogin);

		public bool IsLoggedIn
		{
			get => _preferences.IsLoggedIn;
			set => _preferences.IsLoggedIn = value;
		}

		/// <summary>
		/// Replaced by every login reply, failed ones included, and by a successful
		/// RefreshInstances.
		/// </summary>
		public List<InstanceResponse> Instances { get; private set; }

		/// <summary>
		/// Any exception is swallowed and reported as false, leaving Instances unchanged. A null
		/// instanceId is passed to the API as is.
		/// </summary>
		public async Task<bool> RefreshInstances(int? instanceId = null)
		{
			try
			{
				var instances = await NetworkApi.Resolve<IUserApi>()
					.Execute(api => api.GetInstancesForCurrentUser(instanceId));
				Instances = instances;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		public SignInModel(IPreferences preferences) : base(preferences) { }

		// Methods

		public async Task<LoginState> SignIn()
		{
			// Throws ArgumentException before any sign-out or network call when the xid or
			// password is null, empty or whitespace.
			ValidateUsernamePassword();

			// A false result from the shared sign-out step ends the login as UNEXPECTED_ERROR
			// without calling the sign-in endpoint.
			bool signedOut = await SignoutIfNecessary();
			if (signedOut == false)
			{
				return LoginState.UNEXPECTED_ERROR;
			}

			INetworkErrorBridge<IUserApi> userApiBridge = NetworkApi.Resolve<IUserApi>();
			// Start and end logging bracket the call. EndNetworkLogger marks it Completed only for
			// SUCCESS and Failed for every other status.
			NetworkingLogger.NetworkingStarted(NetworkCall.Login);
			var loginResult = await userApiBridge
				.Execute(api => api.SignIn(CreateSignInData()));

			// The reply is handled before its status is returned, so instances, cookie and
			// preferences are already updated when the caller sees the state.
			HandleLoginResponse(loginResult);
			EndNetworkLogger(loginResult);

			return loginResult.Status;
		}

		public async Task<LoginState> SignInWithToken(bool isRefreshingToken)
		{
			var signedOut = await SignoutIfNecessary(isRefreshingToken);
			if (signedOut == false)
			{
				return LoginState.UNEXPECTED_ERROR;
			}

			// The bearer token is put into the shared headers only for this request.
			UpdateCommonHeaders(useSSOToken: true);

			INetworkErrorBridge<IUserApi> userApiBridge = NetworkApi.Resolve<IUserApi>();
			NetworkingLogger.NetworkingStarted(NetworkCall.Login);
			var loginResult = await userApiBridge
				.Execute(api => api.SignInWithToken(CreateTokenSignInData()));

			// Rebuilding with the default argument sets Token to null, so later requests go out
			// without the bearer token.
			UpdateCommonHeaders();


			HandleLoginResponse(loginResult);
			EndNetworkLogger(loginResult);

			return loginResult.Status;
		}

		private static void EndNetworkLogger(LoginResponse loginResult)
		{
			var status = loginResult.Status == LoginState.SUCCESS ? NetworkStatus.Completed : NetworkStatus.Failed;
			NetworkingLogger.NetworkingEnded(NetworkCall.Login, status);
		}

		private void HandleLoginResponse(LoginResult loginResult)
		{
			Instances = loginResult.Instances;

			var cookie = loginResult.AuthCookie;
			// The cookie is written both to preferences and to the live network configuration. A
			// null cookie leaves both earlier values in place.
			if (cookie != null)
			{
				_preferences.AuthCookie = cookie;
				IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.AuthCookie = cookie;
			}

			// Success stamps both times with local time and keeps the reply for
			// SaveAuthInfoToPreferences. Any other status marks the user as logged out and leaves
			// Xm8LoginResult as it was.
			if (loginResult.Status == LoginState.SUCCESS)
			{
				_preferences.LastConnected = DateTime.Now;
				_preferences.LastLicenseCheck = DateTime.Now;
				Xm8LoginResult = loginResult;
				return;
			}

			_preferences.UserLoggedOut = true;
		}

		/// <summary>
		/// Replaces the shared CommonHeaders with a new object that carries over only the culture,
		/// device and instance values. The token comes from the OIDC access token when tokens are
		/// held, otherwise from the stored SSO token. With token "abc" and useSSOToken true the
		/// header is "bearer abc"; with useSSOToken false it is null.
		/// </summary>
		public void UpdateCommonHeaders(bool useSSOToken = false)
		{
			INetworkFactory networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
			CommonHeaders commonHeaders = networkFactory.Configuration.CommonHeaders;

			string token = OidcTokensResult != null ? OidcTokensResult.AccessToken : _preferences.SSOToken;

			networkFactory.Configuration.CommonHeaders = new CommonHeaders()
			{
				CultureCode = commonHeaders.CultureCode,
				DeviceId = commonHeaders.DeviceId,
				InstanceId = commonHeaders.InstanceId,
				Token = useSSOToken ? "bearer " + token : null
			};
		}

		private void ValidateUsernamePassword()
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

		private LoginCredentials CreateSignInData()
		{
			LoginCredentials credentials = new LoginCredentials();
			SetSignInData(credentials);

			credentials.XidLogin = XidLogin;
			credentials.Password = Password;

			return credentials;
		}

		private BaseLoginRequestData CreateTokenSignInData()
		{
			BaseLoginRequestData loginRequestData = new BaseLoginRequestData();
			SetSignInData(loginRequestData);
			return loginRequestData;
		}

		/// <summary>
		/// Fills the device fields shared by the password and token requests, creating an install
		/// id first so DeviceId is not sent blank.
		/// </summary>
		private void SetSignInData(BaseLoginRequestData baseLoginRequestData)
		{
			CreateInstallIDIfNeeded();

			baseLoginRequestData.DeviceId = _preferences.InstallId;
			baseLoginRequestData.DeviceName = _preferences.DeviceName;
			baseLoginRequestData.OperatingSystem = _preferences.DeviceOSVersion;
			baseLoginRequestData.Platform = 1;
			// An empty push id is sent as null rather than as an empty string.
			baseLoginRequestData.PushId = !string.IsNullOrEmpty(_preferences.PushId) ? _preferences.PushId : null;
			baseLoginRequestData.AppVersion = _preferences.AppVersion;
			baseLoginRequestData.IsSandbox = _preferences.IsSandbox;
			baseLoginRequestData.CertOption = _preferences.PushCertOptions;
		}

		private void CreateInstallIDIfNeeded()
		{
			var installId = _preferences.InstallId;

			// Whitespace-only ids count as missing. The new GUID is written back, so later reads
			// return the same id.
			if (string.IsNullOrWhiteSpace(installId))
			{
				installId = Guid.NewGuid().ToString();
				_preferences.InstallId = installId;
			}
		}

		/// <summary>
		/// Call this after a successful login.  This syncs the user record down from the server.
		/// Returns true if success, false if any error
		/// Note that we now allow new users to log in because we will handle making their base reg records in here via the sync.
		/// </summary>
		public async Task<bool> SyncUserRecordAsync()
		{
			bool success = false;

			INetworkErrorBridge<ISyncApi> syncApiBridge = NetworkApi.Resolve<ISyncApi>();
			try
			{
				SyncUserRecordResponse response = await syncApiBridge.Execute(api => api.GetUserRecord());

				// A server-reported error returns false at once and skips LoadUserRec, so login
				// preferences stay as they were.
				if (!string.IsNullOrEmpty(response.ErrorMessage))
				{
					return false;
				}

				// The received record is applied before success is set. An exception here is
				// logged and leaves success false.
				GlobalXm8StateWrapper.UpdateUserRecAndReload(response.UserRecord);
				success = true;
			}
			catch (Exception e)
			{
				Console.WriteLine($"Error in {nameof(SignInModel)}.{nameof(SyncUserRecordAsync)}: {e.Message}");
			}

			// Runs after both the success and the exception paths; with false it changes nothing.
			LoadUserRec(success);

			return success;
		}

		/// <summary>
		/// Pushes up pushId to the server.
		/// Returns false if there is an exception.
		/// </summary>
		/// <param name="pushId"></param>
		/// <returns></returns>
		public async Task<bool> UpdatePushIdAsync(string pushId)
		{
			// The push id is stored before the call, so it stays saved even when the server update
			// fails.
			_preferences.PushId = pushId;

			INetworkErrorBridge<IUserApi> userApiBridge = NetworkApi.Resolve<IUserApi>();
			try
			{
				await userApiBridge.Execute(api => api.UpdatePushId(DeviceId, pushId, ""));
				return true;
			}
			catch (Exception e)
			{
				Console.WriteLine($"Error in {nameof(SignInModel)}.{nameof(UpdatePushIdAsync)}: {e.Message}");
			}
			return false;
		}

		/// <summary>
		/// Returns true if login succeeds because user is already logged in to server
		/// and user record in database matches user record number from preferences.
		/// </summary>
		/// <returns></returns>
		public bool LoginExistingUser()
		{
			// Compares the user table of the global state with preferences, then sets IsLoggedIn
			// and UserLoggedOut to opposite values from that one result.
			bool rightUserAlreadyLoggedIn = UserRecMatchesInfoInPreferences(GlobalXm8StateWrapper.Xm8State.CoreTables.User);
			_preferences.IsLoggedIn = rightUserAlreadyLoggedIn;
			_preferences.UserLoggedOut = !rightUserAlreadyLoggedIn;
			return rightUserAlreadyLoggedIn;
		}

		public void SaveAuthInfoToPreferences()
		{
			// Login names are always saved, null ones included. Login state waits for a stored
			// successful reply, and saved SSO tokens change only when OIDC tokens are held.
			_preferences.FendanexID = XidLogin;
			_preferences.FederatedEmail = FederatedLogin;
			if (Xm8LoginResult == null)
			{
				return;
			}

			_preferences.IsLoggedIn = Xm8LoginResult.Status == LoginState.SUCCESS;
			if (_preferences.IsLoggedIn)
			{
				_preferences.LastConnected = DateTime.Now;
				_preferences.LastLicenseCheck = DateTime.Now;
			}

			if (OidcTokensResult == null)
			{
				return;
			}

			_preferences.SSOToken = OidcTokensResult.AccessToken;
			_preferences.SSORefreshToken = OidcTokensResult.RefreshToken;
			_preferences.SSOIdentityToken = OidcTokensResult.IdentityToken;
		}

		/// <summary>
		/// Returns true if the user record number in preferences
		/// matches the user record number in the database.
		/// </summary>
		/// <returns></returns>
		private bool UserRecMatchesInfoInPreferences(IUser userTable)
		{
			var userRecord = GetUserRecord(userTable);
			// All three must hold: a matching record with a document, the same user by login
			// names, and a stored user code equal to the record's user id ignoring case.
			return userRecord?.UserDoc != null
				&& IsSameUser
				&& StringsMatchIgnoringCase(_preferences.UserCode, userRecord.UserDoc.UserID);
		}

		private UserRecord GetUserRecord(IUser userTable)
		{
			UserRecord user = null;
			List<UserRecord> records = GetUserRecords(userTable);

			if (records != null && records.Count > 0)
			{
				// SingleOrDefault throws InvalidOperationException when more than one record
				// matches the stored user code, and yields null when none does.
				user = records.SingleOrDefault(record => StringsMatchIgnoringCase(_preferences.UserCode, record.UserDoc.UserID));
			}

			return user;
		}

		/// <summary>
		/// Gets the UserRecords from the user table.
		/// Returns null when there is no user table.
		/// </summary>
		/// <param name="userTable"></param>
		/// <returns></returns>
		private static List<UserRecord> GetUserRecords(IUser userTable)
		{
			List<UserRecord> records = null;

			if (userTable != null)
			{
				// GetRecs fills the list through ref. When the table is null, records stays null.
				userTable.GetRecs(ref records);
			}
			return records;
		}

		/// <summary>
		/// If success is true, save the xid and other user login info.
		/// </summary>
		/// <param name="success"></param>
		private void LoadUserRec(bool success)
		{
			if (success)
			{
				_preferences.FendanexID = XidLogin;
				_preferences.IsLoggedIn = true;
				_preferences.UserLoggedOut = false;
			}
		}

		private static bool StringsMatchIgnoringCase(string one, string two)
		{
			// Both strings are lowered before comparing, so "Abc" and "aBC" match. Null or empty
			// on either side never matches.
			return !string.IsNullOrEmpty(one) && !string.IsNullOrEmpty(two) && one.ToLower() == two.ToLower();
		}

		/// <summary>
		/// Sort of a hack - this gets the correct message for the state used when a user can log but has a problem with their instance(s)
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public static string GetMessageForInstancesProblem(LoginState state)
		{
			// Several states share one message: the two expiry states share the renewal hint, and
			// four credential or account states all show the invalid user or password text.
			// UNEXPECTED_ERROR and unlisted states fall through to the generic login failure text.
			switch (state)
			{
				case LoginState.NUM_LICENSES_EXCEEDED:
					return RS.AVAILABLE_LICENSES_EXCEEDED;
				case LoginState.ACCOUNT_EXPIRED:
				case LoginState.GENERAL_EXPIRED:
					return RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE;
				case LoginState.NO_INSTANCES_DISABLED:
					return RS.COMPANY_ACCOUNT_DISABLED;
				case LoginState.INVALID_USER_OR_PASSWORD:
				case LoginState.LOGIN_ATTEMPTS_DENIED:
				case LoginState.USER_DISABLED:
				case LoginState.PASSWORD_TEMPORARILY_DENIED:
					return RS.INVALID_USER_OR_PASSWORD;
				case LoginState.PASSWORD_VERIFICATION_NEEDED:
					return RS.PASSWORD_EXPIRED;
				case LoginState.EMAIL_VERIFICATION_NEEDED:
					return RS.FENDANEX_ID_NEEDS_EMAIL_VERIFICATION;
				case LoginState.XID_ZERO:
					return RS.XID_IS_ZERO;
				case LoginState.XID_SERVER_DOWN:
					return RS.XID_SERVER_NOT_FUNCTIONING;
				case LoginState.PASSWORD_ENFORCEMENT_NOT_MET:
					return RS.PASSWORD_COMPLEXITY_NOT_MET;
				case LoginState.MAX_LOGIN_ATTEMPTS_EXCEEDED:
					return RS.EXCEEDED_MAX_LOGIN_ATTEMPTS;
				case LoginState.INVALID_IP_RANGE:
					return RS.INVALID_IP_RANGE;
				case LoginState.XID_LOCK:
					return RS.FAILED_TO_GET_XID_LOCK;
				case LoginState.BAD_INPUT:
					return RS.BAD_INPUT;
				case LoginState.NO_INSTANCES:
					return RS.ONLINE_INSTANCE_REQUIRED;
				case LoginState.NEWER_VERSION_NEEDED:
					return RS.NEWER_VERSION_MSG;
				case LoginState.UNEXPECTED_ERROR:
				default:
					return RS.LOGIN_FAILURE;
			}
		}

		public static string GetTitleForInstancesProblem(LoginState state)
		{
			// Only the expiry and missing-instance states get a title; every other state returns
			// an empty string.
			switch (state)
			{
				case LoginState.ACCOUNT_EXPIRED:
				case LoginState.GENERAL_EXPIRED:
					return RS.ACCOUNT_EXPIRED;
				case LoginState.NO_INSTANCES:
					return RS.INSTANCE_REQUIRED;
				default:
					return string.Empty;
			}
		}

		public static void LogLoginError(LoginState state)
		{
			// Only the expiry and no-instance states produce a log event; all others are ignored.
			switch (state)
			{
				case LoginState.ACCOUNT_EXPIRED:
				case LoginState.GENERAL_EXPIRED:
					LoginLogger.AccountExpired();
					break;
				case LoginState.NO_INSTANCES:
					LoginLogger.NoInstances();
					break;
				default:
					break;
			}
		}

		public static string GetTextForNetworkError(NetworkTaskException.ErrorType error)
		{
			// Unauthorized reuses the login failure text, and unlisted error types get the generic
			// cannot-connect text.
			switch (error)
			{
				case NetworkTaskException.ErrorType.NetworkDisconnected:
					return RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET;
				case NetworkTaskException.ErrorType.Timeout:
					return RS.SERVER_COMMUNICATION_ERROR_TIMEOUT;
				case NetworkTaskException.ErrorType.Unauthorized:
					return RS.LOGIN_FAILURE;
				case NetworkTaskException.ErrorType.IOSSSLProtocol:
					return RS.SERVER_COMMUNICATION_ERROR_SSL;
				default:
					return RS.UNABLE_CONNECT_INTERNET;
			}
		}

	}
}
