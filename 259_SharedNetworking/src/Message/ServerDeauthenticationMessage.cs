/*
 * TinyMessenger message announcing server deauthentication; its bool payload is always false.
 */
using TinyMessenger;

namespace Shared.Networking.Message
{
    public class ServerDeauthenticationMessage : GenericTinyMessage<bool>
    {
        public ServerDeauthenticationMessage(object sender) : base(sender, false)
        {
        }
    }
}
