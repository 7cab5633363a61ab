/*
 * Handles a server deauthentication message, given a TinyMessenger hub, and reports the outcome as
 * a boolean.
 */
using System.Threading.Tasks;
using Shared.Networking.Message;
using TinyMessenger;

namespace Shared.Networking.Bridge
{
    public interface IServerDeauthenticationHandler
    {
        Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message);
    }
}
