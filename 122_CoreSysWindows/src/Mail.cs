using System.Text.RegularExpressions;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
	public static class Mail
	{
		///-------------------------------------------------------------------------------------------------
		/// <summary>	Sends the email using a few options. This now allows users to use outlook to send the 
		/// 			email. </summary>
		/// <param name="mailParams">	The mail parameters. </param>
		///-------------------------------------------------------------------------------------------------
		public static bool SendMail([NotNullAttribute] MailParams mailParams)
		{
			var success = false;
			try
			{


				if ( mailParams.UseOutlook && Outlook.IsOutlookInstalled() )
				{
					var userOutlook = new Outlook();

					//	Build the email
					if ( mailParams.Attachments != null )
					{
						foreach ( string fn in mailParams.Attachments )
						{
							//	Fixes the index out of bounds MAPI exceptions
							if ( !string.IsNullOrEmpty(fn) )
								userOutlook.Attach(fn);
						}
					}

					if ( mailParams.ToAddresses != null )
					{
						foreach ( string addrTo in mailParams.ToAddresses )
						{
							//	Fixes the index out of bounds MAPI exceptions
							if ( !string.IsNullOrEmpty(addrTo) )
								userOutlook.AddRecip(addrTo, false);
						}
					}

					success = userOutlook.SendOutlookEMail(mailParams.Subject, mailParams.EmailText);
					if ( !success )
						success = SendEmailMAPI(mailParams);
				}
				else
					success = SendEmailMAPI(mailParams);
			}
			catch {
                success = false;
            }
			return success;
		}

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Query if 'email' is email valid. </summary>
		/// <param name="email">	The email. </param>
		/// <returns>	True if email valid, false if not. </returns>
		///-------------------------------------------------------------------------------------------------
		public static bool IsEmailValid(string email)
		{
			if ( !string.IsNullOrEmpty(email) )
			{
				var regEx = new Regex(@"^.+\@.+\..{2,}$");
				if ( !regEx.IsMatch(email) )
					return false;
				return true;
			}
			return false;
		}

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Sends the email MAPI. </summary>
		/// <param name="mailParams">	The mail parameters. </param>
		/// <returns>	True if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------------------------
		private static bool SendEmailMAPI(MailParams mailParams)
		{
			bool success;

			var ml = new Mapi();

			success = ml.Logon(mailParams.WinHandle);
			if ( success )
			{
				if ( mailParams.Attachments != null )
				{
					foreach ( string fn in mailParams.Attachments )
					{
						//	Fixes the index out of bounds MAPI exceptions
						if ( !string.IsNullOrEmpty(fn) )
							ml.Attach(fn);
                    }
				}

                if ( mailParams.ToAddresses != null )
				{
					foreach ( string addrTo in mailParams.ToAddresses )
					{
						//	Fixes the index out of bounds MAPI exceptions
						if ( !string.IsNullOrEmpty(addrTo) )
							ml.AddRecip(addrTo, false);
					}
				}

				success = ml.Send(mailParams.Subject, mailParams.EmailText);

				ml.Logoff();
			}

			return success;
		}
	}
}
