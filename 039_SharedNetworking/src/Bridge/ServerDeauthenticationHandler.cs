/*
 * Default deauthentication response: it publishes a new ServerDeauthenticationMessage from itself,
 * ignoring the one passed in, and returns false, so the bridge throws instead of retrying.
 */
using System.Threading.Tasks;
using Shared.Networking.Message;
using TinyMessenger;

namespace Shared.Networking.Bridge
{
    public class ServerDeauthenticationHandler : IServerDeauthenticationHandler
    {
        public virtual Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message)
        {
            messenger.PublishAsync(new ServerDeauthenticationMessage(this));
            return Task.FromResult(false);
        }
    }
}
