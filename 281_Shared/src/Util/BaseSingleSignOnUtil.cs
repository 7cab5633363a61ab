/*
 * Runs an OpenID Connect sign-in through the OidcClient that each subclass supplies, and turns
 * every outcome into a DataResult instead of letting exceptions escape. A login takes two calls
 * that share the _state field: GetLoginUrlAsync prepares the authorize state and start URL, and
 * ProcessLoginResponseAsync later checks the browser's response against that same state. It then
 * fills a SignInModel with the tokens and an id read from the email claim. ToJsonString and the
 * string constructor carry that state from one instance to another between the two calls.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Newtonsoft.Json;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Shared.Util
{
    public abstract class BaseSingleSignOnUtil
    {
        protected readonly Interfaces.IPreferences _preferences;
        private readonly IMobileLogger _logger;
        /// <summary>
        /// Set by PrepareLoginAsync or restored from JSON; ProcessLoginResponseAsync validates
        /// against it, so it must come from the same login attempt as the response.
        /// </summary>
        protected AuthorizeState _state;
        /// <summary>
        /// The login-URL, logout and refresh calls replace it with a new GetOidcClient result,
        /// while the response and userinfo calls create one only when none exists yet.
        /// </summary>
        private OidcClient _client;
        private const string EmailKey = "email";
        protected abstract OidcClient GetOidcClient();

        protected BaseSingleSignOnUtil()
        {
            _preferences = FactoryManager.PreferenceFactory.Create();
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
        }

        /// <summary>
        /// Lets ProcessLoginResponseAsync run on a new instance against the state that an earlier
        /// instance prepared and serialized with ToJsonString.
        /// </summary>
        protected BaseSingleSignOnUtil(string jsonString) : this()
        {
            AuthorizeState state = JsonConvert.DeserializeObject<AuthorizeState>(jsonString);
            _state = state;
        }

        /// <summary>
        /// On success the result holds the browser start URL. An InvalidOperationException that
        /// wraps an OperationCanceledException is reported as a timeout, and any other
        /// InvalidOperationException as an HTTP failure, both with a NetworkTaskException attached.
        /// Any other exception gives a generic SSO-login error with no exception.
        /// </summary>
        public async Task<DataResult> GetLoginUrlAsync(string emailAddress, string acr)
        {
            _client = GetOidcClient();
            try
            {
                _state = await _client.PrepareLoginAsync(GetExtraParameters(acr, emailAddress));
                return new DataResult(true, _state.StartUrl, null);
            }
            catch (InvalidOperationException exception)
            {
                bool timedOut = exception.InnerException is OperationCanceledException;

                NetworkTaskException.ErrorType errorType = timedOut ? NetworkTaskException.ErrorType.TimedOut : NetworkTaskException.ErrorType.HttpFailure;
                string message = NetworkTaskException.GetMessageForNetworkError(errorType, -1);
                NetworkTaskException networkTaskException = new NetworkTaskException(errorType, message, exception);
                _logger.LogException(ExceptionLevel.Warning, exception, new Dictionary<string, string>
                {
                    {Logging.AnalyticsStrings.LoggingKey.TimedOut, timedOut.ToString()}
                });
                return new DataResult(false, message, networkTaskException);
            }
            catch (Exception exception)
            {
                _logger.LogException(ExceptionLevel.Unexpected, exception);
                return new DataResult(false, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN);
            }
        }

        /// <summary>
        /// The email goes in as the login hint and the current culture as the UI locale. acr_values
        /// is added only for a non-empty acr, e.g. "corp" becomes "idp:corp", and null or "" leaves
        /// it out.
        /// </summary>
        protected static Dictionary<string, string> GetExtraParameters(string acr, string email)
        {
            Dictionary<string, string> extraParameter = new Dictionary<string, string>
            {
                {"login_hint", email},
                {"ui_locales", Core.Sys.Cultures.Current}
            };
            if(!string.IsNullOrEmpty(acr))
            {
                extraParameter.Add("acr_values", "idp:" + acr);
            }
            return extraParameter;
        }

        public async Task<DataResult> GetLogoutUrlAsync(string identityToken = null)
        {
            // An explicit token takes precedence; with none passed, the identity token stored in
            // preferences is used as the hint.
            LogoutRequest request = new LogoutRequest {IdTokenHint = identityToken ?? _preferences.SSOIdentityToken};
            _client = GetOidcClient();
            try
            {
                string url = await _client.PrepareLogoutAsync(request);
                return new DataResult(true, url);
            }
            catch (Exception exception)
            {
                _logger.LogException(ExceptionLevel.Warning, exception);
                return new DataResult(false, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT);
            }
        }

        /// <summary>
        /// Completes the login begun by GetLoginUrlAsync, so _state must still be held or restored.
        /// The model gets its tokens and XidLogin before success is decided, so it is filled even
        /// when the result reports an error. Any exception is logged and returned as its message.
        /// </summary>
        public async Task<DataResult> ProcessLoginResponseAsync(string responseData, SignInModel model)
        {
            try
            {
                if(String.IsNullOrEmpty(responseData))
                {
                    return new DataResult(false, RS.UNKNOWN);
                }
                
                if (_client == null)
                {
                    _client = GetOidcClient();
                }

                LoginResult loginResult = await _client.ProcessResponseAsync(responseData, _state);

                // When the user or its email claim is missing, XidLogin falls back to the
                // FendanexID stored in preferences.
                DataResult dataResult = GetFendanexId(loginResult.User);

                model.OidcTokensResult = new OidcTokensResult{
                    AccessToken = loginResult.AccessToken,
                    RefreshToken = loginResult.RefreshToken,
                    IdentityToken = loginResult.IdentityToken
                };
                string fendanexId = dataResult.Success ? dataResult.Result : _preferences.FendanexID;
                model.XidLogin = fendanexId;

                var success = !loginResult.IsError;
                string error = loginResult.Error;
                return new DataResult(success, error, null);
            }
            catch (Exception exception)
            {
                _logger.LogException(ExceptionLevel.Warning, exception);
                return new DataResult(false, exception.Message, null);
            }
        }

        public async Task<DataResult> RefreshTokenAsync(SignInModel model)
        {
            // With no stored refresh token it returns failure with no message and makes no network
            // call.
            if (string.IsNullOrEmpty(_preferences?.SSORefreshToken))
            {
                return new DataResult(false, null);
            }
            _client = GetOidcClient();
            try
            {
                RefreshTokenResult dataResult = await _client.RefreshTokenAsync(_preferences.SSORefreshToken);
                model.OidcTokensResult = new OidcTokensResult
                {
                    AccessToken = dataResult.AccessToken,
                    RefreshToken = dataResult.RefreshToken,
                    IdentityToken = dataResult.IdentityToken
                };
                var success = !dataResult.IsError;
                string error = dataResult.Error;
                return new DataResult(success, error, null);
            }
            catch (Exception exception)
            {
                _logger.LogException(ExceptionLevel.Warning, exception);
                // Exceptions become a NetworkTaskException so callers can tell network errors
                // apart.
                NetworkTaskException networkTaskException = ExceptionToNetworkTaskException(exception);
                return new DataResult(false, exception.Message, networkTaskException);
            }
        }

        public async Task<DataResult> GetFendanexIdAsync(string ssoToken = null)
        {
            return await GetUserProperty(EmailKey, ssoToken);
        }

        /// <summary>
        /// Fetches userinfo with the token and returns the first claim whose type equals key. Only
        /// a null token skips the call. A thrown exception returns its message, and an error result
        /// returns its error text. A missing or empty claim returns failure with an empty string.
        /// </summary>
        public async Task<DataResult> GetUserProperty(string key, string ssoToken = null)
        {
            if (ssoToken == null)
            {
                return new DataResult(false, string.Empty);
            }
            UserInfoResult userInfo = null;
            try
            {
                if (_client == null)
                {
                    _client = GetOidcClient();
                }
                userInfo = await _client.GetUserInfoAsync(ssoToken);
            }
            catch (Exception exception)
            {
                _logger.LogException(ExceptionLevel.Warning, exception);
                return new DataResult(false, exception.Message);
            }
            if (userInfo.IsError)
            {
                return new DataResult(false, userInfo.Error);
            }
            string value = userInfo.Claims.FirstOrDefault(item => item.Type == key)?.Value;
            if (string.IsNullOrEmpty(value))
            {
                return new DataResult(false, string.Empty);
            }
            return new DataResult(true, value);
        }

        protected static DataResult GetFendanexId(ClaimsPrincipal userInfo)
        {
            string value = userInfo?.Claims.FirstOrDefault(item => item.Type == EmailKey)?.Value;
            if (string.IsNullOrEmpty(value))
            {
                return new DataResult(false, string.Empty);
            }
            return new DataResult(true, value);
        }

        /// <summary>
        /// Returns the part after the @; MailAddress throws for a null or malformed address, and
        /// nothing here catches it.
        /// </summary>
        public static string GetDomain(string email)
        {
            MailAddress mailAddress = new MailAddress(email);
            return mailAddress.Host;
        }

        public async Task<DataResult> TryGetAcrFromEmail(string email, string identityHost)
        {
            // GetDomain runs before TryGetAcr's try block, so a malformed email throws to the
            // caller instead of returning a failed result.
            return await TryGetAcr(GetDomain(email), identityHost);
        }

        /// <summary>
        /// Asks the federation service at identityHost for the ACR of a domain. Any failure returns
        /// the exception's message with the exception attached.
        /// </summary>
        public static async Task<DataResult> TryGetAcr(string domain, string identityHost)
        {
            try
            {
                string acr = await NetworkApi.Resolve<ISSOFederation>(identityHost)
                                             .Execute(api => api.GetACR(domain));
                return new DataResult(true, acr, null);
            }
            catch (NetworkTaskException ntaskException)
            {
                return new DataResult(false, ntaskException.Message, ntaskException);
            }
            catch (Exception exception)
            {
                return new DataResult(false, exception.Message, exception);
            }
        }

        /// <summary>
        /// Only the pending authorize state is written, which the string constructor reads back;
        /// before a login URL is prepared it is null.
        /// </summary>
        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(_state);
        }

        private NetworkTaskException ExceptionToNetworkTaskException(Exception ex)
        {
            // Only one level of InnerException is unwrapped before the type is matched.
            ex = ex.InnerException ?? ex;
            switch (ex)
            {
                case NetworkTaskException networkTaskException:
                    return networkTaskException;
                case WebException webException:
                    return NetworkTaskException.FromWebException(webException);
                default:
                    return NetworkTaskException.CreateUnknown();
            }
        }
    }
}
