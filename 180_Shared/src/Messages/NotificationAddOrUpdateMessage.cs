/*
 * Message carrying a NotificationRecord and an Exists flag, both set once in the constructor and
 * read-only afterwards.
 */
using Core.Interface.ITables;
using TinyMessenger;

namespace Shared.Messages
{
    public class NotificationAddOrUpdateMessage : TinyMessageBase
    {
        public NotificationRecord NotificationRecord { get; }
        public bool Exists { get; }

        public NotificationAddOrUpdateMessage(object sender, NotificationRecord notification, bool exists) : base(sender)
        {
            this.NotificationRecord = notification;
            this.Exists = exists;
        }
    }
}
