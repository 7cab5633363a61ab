/*
 * Turns a JSON string into checked email settings. Parse deserializes the JSON into EmailInfo and
 * returns a failed Result with a message if an exception is thrown or no object comes back.
 * Otherwise it builds an instance whose constructor replaces missing arrays and strings with empty
 * ones and filters out blank recipients.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.MSOffice.Outlook
{
    internal class EmailParams
    {
        readonly IEnumerable<string> _attachments;
        readonly IEnumerable<string> _toAddresses;
        readonly IEnumerable<string> _toCCAddresses;
        readonly string _subject;
        readonly string _message;

        internal static Result<EmailParams> Parse(string emailParamsJSON)
        {
            EmailInfo emailInfo = null;
            try
            {
                emailInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<EmailInfo>(emailParamsJSON);
            }
            catch (Exception e)
            {
                return Result<EmailParams>.Fail(e.Message);
            }

            // The JSON literal null deserializes to no object without throwing, so that case is
            // caught here rather than in the catch block.
            if (emailInfo == null)
            {
                return Result<EmailParams>.Fail("No email parameters were given.");
            }
            
            return Result<EmailParams>.OK(new EmailParams(emailInfo));
        }

        public IEnumerable<string> Attachments => _attachments;
        public IEnumerable<string> ToAddresses => _toAddresses;
        public IEnumerable<string> ToCCAddresses => _toCCAddresses;
        public string Subject => _subject;
        public string Message => _message;

        EmailParams(EmailInfo emailInfo)
        {
            _attachments = emailInfo.Attachments ?? new String[] { };
            // The recipient filters are deferred LINQ queries that run again each time the
            // property is enumerated; for example, ["a", "", null] yields only "a".
            _toAddresses = (emailInfo.ToAddresses ?? new String[] { })
                .Where(recipient => !String.IsNullOrEmpty(recipient));
            _toCCAddresses = (emailInfo.ToCCAddresses ?? new String[] { })
                .Where(ccRecipient => !String.IsNullOrEmpty(ccRecipient));
            _subject = emailInfo.Subject ?? "";
            _message = emailInfo.EmailText ?? "";
        }
    }
}
