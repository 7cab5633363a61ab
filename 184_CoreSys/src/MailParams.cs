/*
 * Carries the inputs Mail.SendMail reads: attachment paths, recipients, subject, body text, the
 * window handle passed to MAPI logon, and whether to try Outlook first. Subject and body start
 * empty, not null.
 */
using System;

namespace Core.Sys
{
	public class MailParams
	{
		#region variables
		private string _subject = string.Empty;
		private string _eMailText = string.Empty;
		#endregion



		#region Properties



		public string[] Attachments { get; set; }

		public IntPtr WinHandle { get; set; }

		public bool UseOutlook { get; set; }



		[NotNull]
		public string[] ToAddresses { get; set; }

		[NotNull]
		public string[] ToCCAddresses { get; set; }

		public string Subject
		{
			get
			{
				return _subject;
			}
			set
			{
				_subject = value;
			}
		}

		public string EmailText
		{
			get
			{
				return _eMailText;
			}
			set
			{
				_eMailText = value;
			}
		}

		#endregion
	}
}
