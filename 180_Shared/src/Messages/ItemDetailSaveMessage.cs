/*
 * Message with no payload beyond its sender.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class ItemDetailSaveMessage : TinyMessageBase
    {
        public ItemDetailSaveMessage(object sender) : base(sender) { }
    }
}
