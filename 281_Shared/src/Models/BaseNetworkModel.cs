/*
 * Base for network models, keeping the preferences store that subclasses read and write.
 */
using Shared.Interfaces;
using Shared.IoC;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using System.Threading.Tasks;

namespace Shared.Models
{
	public class BaseNetworkModel
	{
		protected readonly IPreferences _preferences;

		public BaseNetworkModel(IPreferences preferences)
		{
			_preferences = preferences;
		}

		/// <summary>
		/// Returns true at once, with no network call, when no auth cookie is stored. Otherwise it
		/// signs out, clears the cookie parts, SSO tokens and the network configuration's cookie
		/// whatever the result, and returns whether the sign-out call succeeded.
		/// </summary>
		protected async Task<bool> SignoutIfNecessary(bool isRefreshingToken)
		{
			if (_preferences.AuthCookie == null)
			{
				//Technically already signed out
				return true;
			}

			var success = await NetworkApi.Resolve<IUserApi>()
				.Execute(api => api.SignOut(_preferences.PushId, ""));

			_preferences.AuthCookieDomain = string.Empty;
			_preferences.AuthCookieName = string.Empty;
			_preferences.AuthCookieValue = string.Empty;

			//If its a token refresh, and the logout succeeded, then we dont really want to be logged out
			if (!isRefreshingToken || !success)
			{
				_preferences.IsLoggedIn = false;
				_preferences.UserLoggedOut = true;
			}
			_preferences.SSOToken = string.Empty;
			_preferences.SSORefreshToken = string.Empty;
			_preferences.SSOIdentityToken = string.Empty;
			IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.AuthCookie = null;

			return success;
		}
	}
}
