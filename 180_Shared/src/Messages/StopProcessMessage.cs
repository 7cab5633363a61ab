/*
 * Message carrying a single string Content supplied by the sender.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class StopProcessMessage : GenericTinyMessage<string>
    {
        public StopProcessMessage(object sender, string content) : base(sender, content)
        {
        }
    }
}
