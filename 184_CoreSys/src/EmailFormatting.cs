/*
 * Checks whether a string looks like an email address using one regular expression built once and
 * shared by every call. A null, empty or all-whitespace string counts as valid, so a caller
 * treating the address as optional needs no separate check. Any other string must match the whole
 * pattern from start to end.
 */
using System;
using System.Text.RegularExpressions;
namespace Core.Sys
{
	public static class EmailFormatting
	{
		// Taken from http://msdn.microsoft.com/en-us/library/01escwtf.aspx
		// and modified for Whidbey. Does not allow for a DNS suffix or comments, and the host name must end with a valid 2-6 letter Top Level Domain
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
					([a-z0-9]([a-z0-9-]*[a-z0-9])?\.)+([a-z]{2,6})                          #Matches standard domain name syntax
				)                                                                           #End of domain name
			$                                                                               #Matches end of string
			";

		/// <summary>
		/// IgnoreCase lets upper-case letters pass the lower-case classes, ExplicitCapture stops
		/// the unnamed groups from capturing, and IgnorePatternWhitespace lets the pattern keep its
		/// layout and # comments.
		/// </summary>
		private static readonly Regex EmailRegex =
			new Regex(EmailPattern, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace);

		public static bool ValidateEmail(string email)
		{
			return (null == email || email.Trim().Length <= 0 || EmailRegex.IsMatch(email));
		}
	}
}
