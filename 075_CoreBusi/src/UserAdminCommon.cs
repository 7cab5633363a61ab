using System;
using System.Text.RegularExpressions;
using Core.Interface.ITables;

namespace Core.Busi
{
    /// <summary>
    /// Derives user codes of at most 8 upper-case letters, digits, dots and underscores; never
    /// returns blank.
    /// </summary>
    public class UserAdminCommon
    {
        /// <summary>
        /// Gets the valid user code from the given e-mail
        /// </summary>
        public static string GetValidUserCodeFromEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return GetValidUserCode(email);

            string[] emailItems = email.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            if (emailItems.Length == 0)
                return GetValidUserCode(null);

            return GetValidUserCode(emailItems[0]);
        }

        /// <summary>
        /// Returns a valid UserCode based on a user's first and last name.  A username 
        /// should only be 8 characteres long and only made up of upper case letters and numbers..
        /// </summary>
        /// <returns>Returns a valid user code.  This can not return a blank!</returns>
        public static string GetValidUserCode(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // "..1" is the fallback code for blank input and for any result with nothing
                // besides dots and underscores.
                name = "..1";
            }

            //strip off invalid chars and split on space since name has spaces in it.
            string[] nameArray = _userCodeRegex.Replace(name.ToUpperInvariant(), "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            string ret = null;
            switch (nameArray.Length)
            {
                // Two words give initial plus last word, e.g. "JOHN SMITH" gives "JSMITH"; three
                // give two initials plus the last; four or more are concatenated.
                case 2:
                    ret = nameArray[0].Substring(0, 1) + nameArray[1];
                    break;
                case 3:
                    ret = nameArray[0].Substring(0, 1) + nameArray[1].Substring(0, 1) + nameArray[2];
                    break;
                case 0:     //Do not split if we don't have anything
                    break;
                default:
                    ret = String.Join("", nameArray);
                    break;
            }

            if (string.IsNullOrWhiteSpace(ret))
                ret = "..1";

            // Truncation happens after combining, e.g. "JWASHINGTON" becomes "JWASHING".
            ret = ret.Length > 8 ? ret.Substring(0, 8) : ret;

            //Make sure we don't save off a bad user name.  This was found with a user named "_."
            // resulting in "_.", which is a bad user name.
            if (string.IsNullOrWhiteSpace(_dotAndUnderscore.Replace(ret, "")))
            {
                ret = "..1";
            }

            return ret;
        }

        static readonly Regex _userCodeRegex = new Regex(@"[^A-Z0-9_\. ]");
        static readonly Regex _dotAndUnderscore = new Regex(@"[\._]");
    }
}
