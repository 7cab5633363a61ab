/*
 * Wraps an OpenID Connect client to drive single sign-on. It builds login and logout URLs, turns
 * the browser's login response or a stored refresh token into tokens on a SignInModel, reads
 * user-info claims, and looks up an acr value for an email domain. Subclasses supply the
 * OidcClient through GetOidcClient. Login is stateful: GetLoginUrlAsync stores the AuthorizeState
 * in _state, and ProcessLoginResponseAsync needs that same state. It must therefore run on the
 * same instance, or on one rebuilt through the string constructor from ToJsonString output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Newtonsoft.Json;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using RS = Shared.Res.RS;

namespace Shared.Util
{
	public abstract class BaseSingleSignOnUtil
	{
		protected readonly IPreferences _preferences;
		private readonly IMobileLogger _logger;
		/// <summary>
		/// Filled by PrepareLoginAsync or by the string constructor, then handed to
		/// ProcessResponseAsync so the login response can be matched to the request that started
		/// it.
		/// </summary>
		protected AuthorizeState _state;
		private OidcClient _client;

		private const string EmailKey = "email";

		protected BaseSingleSignOnUtil()
		{
			_preferences = FactoryManager.PreferenceFactory.Create();
			_logger = IoCContainer.Instance.Resolve<IMobileLogger>();
		}

		/// <summary>
		/// Restores the state that ToJsonString wrote, so a login started on one instance can be
		/// completed on another.
		/// </summary>
		protected BaseSingleSignOnUtil(string jsonString) : this()
		{
			AuthorizeState state = JsonConvert.DeserializeObject<AuthorizeState>(jsonString);
			this._state = state;
		}

		protected abstract OidcClient GetOidcClient();

		public async Task<DataResult> GetLoginUrlAsync(string emailAddress, string acr)
		{
			// A fresh client is fetched on every call and replaces any earlier one.
			this._client = GetOidcClient();
			try
			{
				this._state = await _client.PrepareLoginAsync(GetExtraParameters(acr, emailAddress));
				return new DataResult(true, _state.StartUrl);
			}
			catch (InvalidOperationException soEx)
			{
				_logger.LogException(soEx);
				// An InvalidOperationException wrapping an OperationCanceledException is reported
				// as a timeout; any other one is reported as a communication error.
				NetworkTaskException.ErrorType type =
					soEx.InnerException is OperationCanceledException ? 
						NetworkTaskException.ErrorType.TimeOut :
						NetworkTaskException.ErrorType.COMM_ERROR;
				string message = NetworkTaskException.GetMessageForNetworkError(type);
				NetworkTaskException ntex = new NetworkTaskException(type, message, soEx);
				return new DataResult(false, message, ntex);
			}
			catch (Exception ex)
			{
				_logger.LogException(ex);
				return new DataResult(false, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN);
			}
		}

		/// <summary>
		/// For acr "corp", acr_values becomes "idp:corp". login_hint carries the email unchanged,
		/// and ui_locales is the current culture.
		/// </summary>
		protected static Dictionary<string, string> GetExtraParameters(string acr, string email)
		{
			return new Dictionary<string, string>
			{
				{"acr_values", string.Format("idp:{0}", acr)},
				{"login_hint", email },
				{"ui_locales", Core.Sys.Cultures.Current }
			};
		}

		public async Task<DataResult> GetLogoutUrlAsync(string identityToken = null)
		{
			// With no token passed in, the stored SSO identity token is used as the hint.
			LogoutRequest request = new LogoutRequest
			{
				IdTokenHint = identityToken ?? _preferences.SSOIdentityToken
			};

			this._client = this.GetOidcClient();
			try
			{
				string logoutUrl = await _client.PrepareLogoutAsync(request);
				return new DataResult(true, logoutUrl);
			}
			catch (Exception ex)
			{
				_logger.LogException(ex);
				return new DataResult(false, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT);
			}
		}

		public async Task<DataResult> ProcessLoginResponseAsync(string responseData, SignInModel model)
		{
			try
			{
				if (string.IsNullOrEmpty(responseData))
				{
					return new DataResult(false, RS.UNKNOWN);
				}

				// The client is created only when missing, so the client that prepared this
				// instance's login is reused.
				if (_client == null)
				{
					_client = GetOidcClient();
				}

				LoginResult loginResult = await _client.ProcessResponseAsync(responseData, _state);

				DataResult xidResult = GetFendanexId(loginResult.User);

				// Tokens are copied to the model even when loginResult reports an error, so
				// callers must check Success before using them.
				model.OidcTokensResult =
					new OidcTokensResult
					{
						AccessToken = loginResult.AccessToken,
						RefreshToken = loginResult.RefreshToken,
						IdentityToken = loginResult.IdentityToken
					};

				string xid = xidResult.Success ? xidResult.Result : _preferences.FendanexID;

				model.XidLogin = xid;

				return new DataResult(success: !loginResult.IsError, error: loginResult.Error);

			}
			catch (Exception ex)
			{
				_logger.LogException(ex);
				return new DataResult(false, ex.Message);
			}
		}

		public async Task<DataResult> RefreshTokenAsync(SignInModel model)
		{
			// With no stored refresh token, this fails at once with no message and leaves the
			// model untouched.
			if (string.IsNullOrEmpty(_preferences?.SSORefreshToken))
			{
				return new DataResult(false);
			}

			_client = GetOidcClient();
			try
			{
				var tokenResult = await _client.RefreshTokenAsync(_preferences.SSORefreshToken);

				model.OidcTokensResult = new OidcTokensResult
				{
					AccessToken = tokenResult.AccessToken,
					RefreshToken = tokenResult.RefreshToken,
					IdentityToken = tokenResult.IdentityToken
				};

				return new DataResult(success: !tokenResult.IsError, error: tokenResult.Error);

			}
			catch (Exception ex)
			{
				_logger.LogException(ex);
				return new DataResult(false, ex.Message);
			}
		}

		public async Task<DataResult> GetFendanexIdAsync(string ssoToken = null)
		{
			return await GetUserProperty(EmailKey, ssoToken);
		}

		public async Task<DataResult> GetUserProperty(string key, string ssoToken = null)
		{
			// A null token fails with an empty message before any network call. An empty string is
			// still sent to the server.
			if (ssoToken == null)
			{
				return new DataResult(false, string.Empty);
			}
			UserInfoResult userInfo;
			try
			{
				if (_client == null)
				{
					_client = GetOidcClient();
				}
				userInfo = await _client.GetUserInfoAsync(ssoToken);
			}
			catch (Exception ex)
			{
				_logger.LogException(ex);
				return new DataResult(false, ex.Message);
			}
			if (userInfo.IsError)
			{
				return new DataResult(false, userInfo.Error);
			}

			// The first claim whose type equals key is used. A missing or empty value is reported
			// as a failure with an empty message.
			string result = userInfo.Claims.FirstOrDefault(item => item.Type == key)?.Value;
			return string.IsNullOrEmpty(result) ? new DataResult(false, string.Empty) : new DataResult(true, result);
		}

		/// <summary>
		/// Does the same email-claim lookup as GetUserProperty, but on a ClaimsPrincipal already in
		/// hand; a null principal gives a failure.
		/// </summary>
		protected static DataResult GetFendanexId(System.Security.Claims.ClaimsPrincipal userInfo)
		{
			string xid = userInfo?.Claims.FirstOrDefault(item => item.Type == EmailKey)?.Value;

			if (!string.IsNullOrEmpty(xid))
			{
				return new DataResult(true, xid);
			}
			return new DataResult(false, string.Empty);
		}

		/// <summary>
		/// Returns the host part of the address. MailAddress throws when email is null or
		/// malformed, and TryGetAcrFromEmail does not catch that.
		/// </summary>
		public static string GetDomain(string email)
		{
			MailAddress ma = new MailAddress(email);
			return ma.Host;
		}

		public async Task<DataResult> TryGetAcrFromEmail(string email, string identityHost)
		{
			return await BaseSingleSignOnUtil.TryGetAcr(GetDomain(email), identityHost);
		}

		/// <summary>
		/// Asks the federation service at identityHost for the acr of the domain. Errors are
		/// returned inside the DataResult and are not logged.
		/// </summary>
		public static async Task<DataResult> TryGetAcr(string domain, string identityHost)
		{
			try
			{
				string acr = await NetworkApi.Resolve<ISSOFederation>(identityHost)
					.Execute(api => api.GetACR(domain));
				return new DataResult(true, acr);
			}
			catch (NetworkTaskException networkEx)
			{
				return new DataResult(false, networkEx.Message, networkEx);
			}
			catch (Exception ex)
			{
				return new DataResult(false, ex.Message, ex);
			}
		}

		/// <summary>
		/// Only _state is serialized, and the string constructor reads it back.
		/// </summary>
		public string ToJsonString()
		{
			string serialized = JsonConvert.SerializeObject(_state);
			return serialized;
		}
	}
}
