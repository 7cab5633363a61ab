/*
 * Reacts to a server deauthentication message through the given messenger hub and reports the
 * outcome as a bool.
 */
namespace Shared.Networking.Bridge
{
    using System.Threading.Tasks;

    using global::TinyMessenger;

    using Shared.Networking.Message;

    public interface IServerDeauthenticationHandler
    {
        Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message);
    }
}
