/*
 * Checks e-mail address syntax against one case-insensitive pattern, and accepts blank input.
 */
using System.Text.RegularExpressions;

namespace Core.Sys
{
	public static class EmailFormatting
	{
		/// <summary>
		/// The local part is either a quoted string followed by @, or dot-separated runs of allowed
		/// characters with no leading, trailing or doubled dots. The domain is either four
		/// bracketed dotted groups of one to three digits, or labels that start and end with a
		/// letter or digit, ending in an alphabetic part of at least two letters. ExplicitCapture
		/// stops unnamed groups from capturing, and IgnorePatternWhitespace lets the inline # notes
		/// stay.
		/// </summary>
		private static readonly Regex EmailRegex = new Regex(@"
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
					([a-z0-9]([a-z0-9-]*[a-z0-9])?\.)+([a-z]{2,255})                          #Matches standard domain name syntax
				)                                                                           #End of domain name
			$                                                                               #Matches end of string
			", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.ExplicitCapture);

		public static bool ValidateEmail(string email)
		{
			return string.IsNullOrWhiteSpace(email) || EmailRegex.IsMatch(email);
		}
	}
}
