using System.Threading.Tasks;
using Shared.Networking.Message;
using TinyMessenger;

namespace Shared.Networking.Bridge
{
	public class ServerDeauthenticationHandler : IServerDeauthenticationHandler
	{
		/// <summary>
		/// Returning false tells the bridge not to retry, so the original 401 is thrown after this
		/// message is published.
		/// </summary>
		public virtual Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message)
		{
			//The User's token is invalid and we are not going to try to deal with it.
			messenger.PublishAsync(
				new ServerDeauthenticationMessage(this));

			return Task.FromResult(false);
		}
	}
}
