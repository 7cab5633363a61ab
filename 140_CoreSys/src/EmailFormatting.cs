/*
 * Checks whether a string looks like an email address, using one case-insensitive,
 * whitespace-commented regular expression that is built once and reused.
 */
using System.Text.RegularExpressions;

namespace Core.Sys
{
	public static class EmailFormatting
	{
		private const string EmailPattern = @"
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
			";

		private static readonly Regex EmailRegex = new Regex(EmailPattern, RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);

		public static bool ValidateEmail(string email)
		{
			// Null, empty and whitespace-only input all count as valid. Any other input is matched
			// untrimmed, so a leading space makes it fail.
			return email == null || (email.Trim().Length <= 0 || EmailRegex.IsMatch(email));
		}
	}
}
