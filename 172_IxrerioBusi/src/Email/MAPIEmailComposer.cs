/*
 * Sends through MAPI and returns an empty string on success or a fixed error message otherwise.
 */
using Core.Sys.Windows;

namespace Ixrerio.Busi.Email {
	public class MAPIEmailComposer : IEmailComposer {
		public string ComposeEmail(MailParams mailParams) {
			return Mail.SendMail(mailParams) ? "" : "Something went wrong.";
		}
	}
}
