/*
 * Messenger-hub message carrying a push-notification error text, with an optional exception kept
 * in ProcessException.
 */
using System;
using Shared.Networking.Errors;
using TinyMessenger;

namespace Shared.Notifications
{
    public class PushNotificationErrorMessage : GenericTinyMessage<string>
    {
        public PushNotificationErrorMessage(object sender, string content, Exception exception = null) : base(sender, content)
        {
            ProcessException = exception;
        }

        public Exception ProcessException { get; set; }
    }
}
