/*
 * Inserts new content right after the first opening span tag that is followed by a character other
 * than a newline, replacing nothing.
 */
using System;
using System.Text.RegularExpressions;

namespace Jalterel.MSOffice.Outlook
{
    class Outlook2013EmailContentInserter: IEmailContentInserter
    {
        /// <summary>
        /// For the body "&lt;div&gt;&lt;span style=a&gt;Hi&lt;/span&gt;" and the content "X", the
        /// result is "&lt;div&gt;&lt;span style=a&gt;XHi&lt;/span&gt;"; when there is no match, the
        /// body comes back unchanged but still as a success.
        /// </summary>
        static readonly Regex _insertionLocation = new Regex
        (
            "(?<=<span[^>]*>)(?=.)",
            RegexOptions.IgnoreCase
        );
        
        public Result<String> InsertContent(String email, String newContent)
        {
            if (email == null || newContent == null)
            {
                return Result<String>.Fail("Please do not pass null to this function.");
            }

            // Replaces only the first instance - preferring older content injection sites.
            String result = _insertionLocation.Replace(email, newContent, 1);
            
            return Result<String>.OK(result);
        }
    }
}
