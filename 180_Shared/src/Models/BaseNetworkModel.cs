using System.Threading.Tasks;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Networking.Api;
using Shared.Networking.Bridge;

namespace Shared.Models
{
	/// <summary>
	/// Holds methods that are shared by other network models.
	/// </summary>
	public class BaseNetworkModel
	{
		/// <summary>
		/// Holds methods shared by the other network models.
		/// </summary>
		protected readonly IPreferences _preferences;

		public BaseNetworkModel (IPreferences preferences)
		{
			_preferences = preferences;
		}

		/// <summary>
		/// Runs a sign-out command to the server if there is an auth cookie present.
		/// This should only be called when we know the server will have a user account.
		/// </summary>
		protected async Task<bool> SignoutIfNecessary(bool isRefreshingToken)
		{
			// With no auth cookie there is nothing to sign out, so this counts as success.
			if (_preferences.AuthCookie == null)
			{
				return true;
			}
			var success = await NetworkApi.Resolve<IUserApi>().Execute(x => x.SignOut(_preferences.PushId, ""));
			// The local cookie is cleared even when the server sign-out fails.
			_preferences.AuthCookieDomain = string.Empty;
			_preferences.AuthCookieName = string.Empty;
			_preferences.AuthCookieValue = string.Empty;
			// A token refresh keeps the user logged in, but only when the server sign-out
			// succeeded.
			if (!isRefreshingToken || !success)
			{
				_preferences.IsLoggedIn = false;
				_preferences.UserLoggedOut = true;
			}

			_preferences.SSOToken = string.Empty;
			_preferences.SSORefreshToken = string.Empty;
			_preferences.SSOIdentityToken = string.Empty;

			// Clearing the shared network configuration stops later requests from sending the old
			// cookie.
			IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.AuthCookie = null;
			return success;
		}
	}
}
