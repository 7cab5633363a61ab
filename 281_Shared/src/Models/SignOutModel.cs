/*
 * Runs the inherited sign-out and turns a NetworkTaskException into false. Any other exception
 * still reaches the caller.
 */
using System;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Interfaces;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class SignOutModel : BaseNetworkModel
    {
        public SignOutModel(IPreferences preferences)
            : base(preferences)
        {
        }

        public async System.Threading.Tasks.Task<bool> SignOut()
        {
			try
			{
                // False is passed as the refreshing-token flag, the same as a plain SignIn.
                return await SignoutIfNecessary(false);
            }
			catch (NetworkTaskException)
			{
                return false;
			}
        }
    }
}
