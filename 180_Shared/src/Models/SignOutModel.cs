/*
 * Signs out through the base class's SignoutIfNecessary and turns a NetworkTaskException into
 * false; other exceptions propagate.
 */
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Networking;
using Shared.Networking.Errors;

namespace Shared.Models
{
	public class SignOutModel : BaseNetworkModel
	{
		public SignOutModel(Interfaces.IPreferences preferences) : base(preferences) { }
		public async Task<bool> SignOut()
		{
			try
			{
				return await SignoutIfNecessary();
			}
			catch (NetworkTaskException)
			{
				return false;
			}
		}
	}
}
