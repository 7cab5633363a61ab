/*
 * TinyMessenger message whose bool payload carries a connection state chosen by its sender.
 */
using TinyMessenger;

namespace Shared.Networking.Message
{
    public class ConnectionMessage : GenericTinyMessage<bool>
    {
        public ConnectionMessage(object sender, bool connection) : base(sender, connection)
        {
        }
    }
}
