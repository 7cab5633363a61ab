/*
 * TinyMessenger message carrying an error text and an optional exception from processing.
 */
using System;

namespace Shared.Notifications
{
	public class PushNotificationErrorMessage : TinyMessenger.GenericTinyMessage<string>
	{
		public PushNotificationErrorMessage(object sender, string content, Exception exception = null)
			: base(sender, content)
		{
			ProcessException = exception;
		}

		public Exception ProcessException { get; set; }
	}
}
