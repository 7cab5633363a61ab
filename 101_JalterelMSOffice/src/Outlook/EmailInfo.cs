/*
 * Holds the email JSON after deserialization; any property missing from the JSON stays null, and
 * EmailParams later replaces it with an empty default.
 */
using System;

namespace Jalterel.MSOffice.Outlook
{
    internal class EmailInfo
    {
        public String[] Attachments { get; set; }
        public String[] ToAddresses { get; set; }
        public String[] ToCCAddresses { get; set; }
        public String Subject { get; set; }
        public String EmailText { get; set; }
    }
}
