/*
 * Validates email address strings against one shared, case-insensitive regular expression, and
 * treats blank input as acceptable rather than as a failure.
 */
using System.Text.RegularExpressions;

namespace Core.Data
{
    public static class EmailFormatting
    {
        /// <summary>
        ///  A Simple Email Regular Expression Validator based on RFC2822 with some more strict rules
        /// </summary>
        /// <remarks>A regexp that validates email addresses according to RFC 2822 with these rules:
        ///- support no obsolete syntax;
        ///- support no domain literal;
        ///- support no comments.
        ///- support IP Addresses for the domain part</remarks>
        private const string EmailPattern =
         @"
			^                                                                               # Matches beginning of string
				(                                                                           # Start of username
					(?(""))"".+?""@                                                         #Matches anything that is within quotes and ends with @ with the assertion that it begins with double quotes
				|                                                                           #Or
					(                                                                       #Start of rules for standard characters
						[a-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@      #Matches valid characters and single dots but not double dots or a dot before the at sign
					)                                                                       #End of rules for standard characters
				)                                                                           #End of username
				(                                                                           #Start of domain name
					(?(\[))\[(\d{1,3}\.){3}\d{1,3}\]                                        #Matches IP Address with the assertion that it begins with square brackets
				|                                                                           #Or
					([a-z0-9]([a-z0-9-]*[a-z0-9])?\.)+([a-z]{2,6})                          #Matches standard domain name syntax
				)                                                                           #End of domain name
			$                                                                               #Matches end of string
			";

        /// <summary>
        /// Built once from the pattern and shared by every call. IgnorePatternWhitespace makes the
        /// regex ignore the layout and the # notes inside the pattern, IgnoreCase lets the
        /// lowercase character classes match capitals too, and ExplicitCapture keeps the unnamed
        /// groups from capturing.
        /// </summary>
        private static readonly Regex EmailRegex = new Regex(EmailPattern,
            RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace);

        public static bool ValidateEmail(string email)
        {
            // Null, empty or whitespace-only input returns true without reaching the regex.
            // Otherwise the whole string must match from ^ to $: a quoted local part or
            // dot-separated runs of allowed characters, then @, then either four dot-separated
            // groups of one to three digits in square brackets or dot-ended labels closed by a 2
            // to 6 letter ending, so an ending of 7 letters fails.
            return string.IsNullOrWhiteSpace(email) || EmailRegex.IsMatch(email);
        }
    }
}
