/*
 * Message carrying one string as Content, passed through unchanged from its constructor.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class ReloadLocalProjectFilterMessage : GenericTinyMessage<string>
    {
        public ReloadLocalProjectFilterMessage(object sender, string content) : base (sender, content)
        {
        }
    }
}
