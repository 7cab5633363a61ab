/*
 * Opens a prefilled Outlook draft for the user from a JSON description. The public ComposeEmail
 * parses the JSON through EmailParams. The private overload gets Outlook through OutlookFactory,
 * adds the To and CC recipients, the subject and the attachments, and shows the window. It then
 * passes the displayed HTML body and the message to the content inserter. The returned string
 * carries errors: it is empty when everything succeeded, and otherwise holds a parse or Outlook
 * error or the joined messages of failed attachments.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalterel.MSOffice.Outlook
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class InteropEmailComposer
    {
        readonly IEmailContentInserter _contentInserter;

        public InteropEmailComposer()
        {
            var factory = new EmailContentInserterFactory();
            _contentInserter = factory.MakeContentInserter();
        }
        
        public String ComposeEmail(String emailParamsJSON)
        {
            Result<EmailParams> emailParamsResult = EmailParams.Parse(emailParamsJSON);
            if (emailParamsResult.IsFailure)
            {
                return emailParamsResult.Error;
            }

            return ComposeEmail(emailParamsResult.Value);
        }

        String ComposeEmail(EmailParams emailParams)
        {
            Outlook.Application outlook;
            Result<Outlook.Application> outlookResult = OutlookFactory.SafeMakeOutlook();
            if (outlookResult.IsSuccess)
            {
                outlook = outlookResult.Value;
            }
            else
            {
                return outlookResult.Error;
            }

            var mail = outlook.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;

            // Go ahead and make sure the signature is inserted.
            Outlook.Inspector inspector = mail.GetInspector;

            // To recipients are added with Outlook's default recipient type and are not resolved
            // here, while each CC entry has its type changed to CC and is resolved individually.
            emailParams.ToAddresses.ForEach(recipient => mail.Recipients.Add(recipient));
            emailParams.ToCCAddresses.ForEach
            (
                ccRecipient =>
                {
                    Outlook.Recipient recipientItem = mail.Recipients.Add(ccRecipient);
                    recipientItem.Type = (int)Outlook.OlMailRecipientType.olCC;
                    recipientItem.Resolve();
                }
            );

            mail.Subject = emailParams.Subject;

            var attachmentsSummary = "";
            foreach (var att in emailParams.Attachments)
            {
                // A failing attachment does not stop the others, and its exception message is
                // appended to the summary with no separator.
                attachmentsSummary += SafeAddAttachment(mail.Attachments, att);
            }

            try
            {
                ((Outlook._MailItem)mail).Display(mail);
            }
            catch (COMException e)
            {
                // If displaying fails, the method returns before the message is inserted, and the
                // result holds any attachment errors followed by the display error.
                return attachmentsSummary += e.Message;
            }
            

            // The body is read only after the item is displayed; a failed insertion is ignored and
            // leaves the body unchanged.
            _contentInserter.InsertContent(mail.HTMLBody, emailParams.Message).OnSuccess
            (
                (newBody) => { mail.HTMLBody = newBody; }
            );

            return attachmentsSummary;
        }
        
        String SafeAddAttachment(Outlook.Attachments attachments, String attachmentPath)
        {
            String attachmentsSummary = "";
            try
            {
                attachments.Add(attachmentPath, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (System.Exception e)
            {
                attachmentsSummary = e.Message;
            }

            return attachmentsSummary;
        }
    }
}
