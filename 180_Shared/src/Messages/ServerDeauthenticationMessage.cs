/*
 * Message whose bool Content is always false; only the sender varies.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class ServerDeauthenticationMessage : GenericTinyMessage<bool>
    {
        public ServerDeauthenticationMessage(object sender) : base(sender, false)
        {
        }
    }
}
