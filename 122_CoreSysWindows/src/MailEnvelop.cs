/*
 * Holds a message's identifier, date, sender, subject, unread flag and atts in public fields.
 */
using System;

namespace Core.Sys.Windows
{
#pragma warning disable 0414 // Unread    
	public class MailEnvelop
	{
		public string id;
		public DateTime date;
		public string from;
		public string subject;
		public bool unread;
		public int atts;
	}
#pragma warning restore 0414 // Unread
}
