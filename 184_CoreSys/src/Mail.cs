/*
 * Sends a message through either the Outlook wrapper or the Mapi wrapper, copying the non-empty
 * attachment paths and recipient addresses from MailParams into the wrapper it uses. Outlook is
 * tried only when the caller asks for it and IsOutlookInstalled reports it present, and MAPI is
 * the fallback. Any exception becomes a false result.
 */
using System.Text.RegularExpressions;


namespace Core.Sys
{
	public static class Mail
	{
		public static bool SendMail([NotNull] MailParams mailParams)
		{
			try
			{
				if (mailParams.UseOutlook && Outlook.IsOutlookInstalled())
				{
					// Email via Outlook
					Outlook outlook = new Outlook();
					if (mailParams.Attachments != null)
					{
						foreach (string path in mailParams.Attachments)
						{
							if (string.IsNullOrEmpty(path)) continue;
							outlook.Attach(path);
						}
					}
					if (mailParams.ToAddresses != null)
					{
						foreach (string addr in mailParams.ToAddresses)
						{
							if (string.IsNullOrEmpty(addr)) continue;
							outlook.AddRecip(addr, false);
						}
					}

					bool send = outlook.SendOutlookEMail(mailParams.Subject, mailParams.EmailText);
					// if Outlook email fails try the MAPI option. Outlook email may fail if there are zero Outlook profiles
					if (!send) send = SendEmailMAPI(mailParams);
					return send;
				}
				// Email via MAPI
				return SendEmailMAPI(mailParams);

			}
			catch
			{
				return false;
			}
		}

		//-----------------------------------------------------
		private static bool SendEmailMAPI(MailParams mailParams)
		{
			// Email via MAPI
			bool send;
			Mapi mapi = new Mapi();
			// If logon fails, nothing is attached or sent and false is returned. After a
			// successful logon, Logoff runs whether or not Send succeeded.
			send = mapi.Logon(mailParams.WinHandle);
			if (send)
			{
				if (mailParams.Attachments != null)
				{
					foreach (string path in mailParams.Attachments)
					{
						if (string.IsNullOrEmpty(path)) continue;
						mapi.Attach(path);
					}
				}
				if (mailParams.ToAddresses != null)
				{
					foreach (string addr in mailParams.ToAddresses)
					{
						if (string.IsNullOrEmpty(addr)) continue;
						mapi.AddRecip(addr, false);
					}
				}
				send = mapi.Send(mailParams.Subject, mailParams.EmailText);
				mapi.Logoff();
			}
			return send;
		}


		//-----------------------------------------------------
		public static bool IsEmailValid(string email)
		{
			if (!string.IsNullOrEmpty(email))
			{
				Regex regex = new Regex("^.+\\@.+\\..{2,}$");
				if (!regex.IsMatch(email))
				{
					return false;
				}
				return true;
			}
			return false;
		}
	}



}
