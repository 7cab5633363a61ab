/*
 * Normalises free text into search query text by stripping query syntax characters, splitting
 * hyphenated words and handling wildcards. It also has helpers that clean model strings, zero-pad
 * numbers and drop repeated words.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class LuceneUtils
	{
		[NotNull]
		public static string CleanSearchString([NotNull] string searchString)
		{
			return CleanSearchString(searchString, false);
		}

		[NotNull] 
		public static string CleanModelString(string modelString, bool keepSpaces)
		{
			StringBuilder builder = new StringBuilder();
			bool lastCharWasSpace = true;
			if (modelString != null)
			{
				foreach (char curChar in modelString)
				{
					// Letters and digits are always kept. With keepSpaces, spaces are kept too,
					// and + or - only at the start or after a space, so 'a -b+c' becomes 'a -bc'.
					if (char.IsLetterOrDigit(curChar) || keepSpaces && (curChar == ' ' || (lastCharWasSpace && (curChar == '+' || curChar == '-'))))
					{
						builder.Append(curChar);
					}
					lastCharWasSpace = curChar == ' ';
				}
			}
			return builder.ToString();
		}

		public static string PadForNumber(decimal number)
		{
			// Truncates toward zero and pads to ten digits, so 42.9 gives '0000000042' and -42
			// gives '-0000000042'.
			return ((long)number).ToString("0000000000");
		}

		[NotNull] 
		public static string CleanSearchString([NotNull] string searchString, bool removeAstr)
		{

			searchString = searchString.Replace('\\', ' ');
			// Backslashes become spaces, slashes survive only between two digits as in '1/2', and
			// runs of dashes collapse to one before syntax characters go.
			searchString = ReplaceSlashesNotSurroundedByNumeric(searchString);
			searchString = RemoveConsecutiveDashes(searchString);

 			searchString = searchString.Replace("!", "");
			searchString = searchString.Replace("(", "");
			searchString = searchString.Replace(")", "");
			searchString = searchString.Replace(":", "");
			searchString = searchString.Replace("^", "");
			searchString = searchString.Replace("[", "");
			searchString = searchString.Replace("]", "");
			searchString = searchString.Replace("{", "");
			searchString = searchString.Replace("}", "");
			searchString = searchString.Replace("~", "");
			searchString = searchString.Replace(" - ", " ");

			// A dash joining two word characters becomes a space, so 'x-ray' becomes 'x ray'.
			searchString = new Regex("(\\w)-(\\w)").Replace(searchString, delegate(Match match)
			{
				return match.Groups[1] + " " + match.Groups[2];
			});


			if(removeAstr)
				searchString = searchString.Replace("*", "");
			else
			{
				// Without removeAstr, only a leading * is dropped from each word, so a trailing
				// wildcard as in 'elec*' stays.
				string[] split = searchString.Split(' ');
				searchString = "";
				foreach(string curWord in split)
				{
					string newWord = curWord;
					if(curWord.StartsWith("*"))
						newWord = curWord.Remove(0, 1);
					searchString += newWord + " ";
				}
				searchString = searchString.Trim();
			}

			searchString = searchString.Replace("?", "");
			searchString = searchString.Replace(",", "");
			searchString = searchString.Replace("'", "");
			searchString = searchString.Replace("\"", "");
			searchString = searchString.Trim();
			searchString = searchString.TrimEnd('-');
			return searchString;
		}

		private static string ReplaceSlashesNotSurroundedByNumeric(string input)
		{
			var charArray = input.ToCharArray();
			// The first and last characters are never checked, so a slash at either end is left as
			// it is.
			for(int i=1; i<charArray.Length-1; ++i)
			{
				if(charArray[i] == '/')
				{
					//Replace slashes not surrounded by numeric
					if(!char.IsNumber(charArray[i - 1]) || !char.IsNumber(charArray[i + 1]))
						charArray[i] = ' ';
				}
			}
			return new string(charArray);
		}

		[NotNull]
		private static string RemoveConsecutiveDashes([NotNull] string input)
		{
			StringBuilder output = new StringBuilder(input.Length);
			if (input.Length > 0)
			{
				output.Append(input[0]);
			}
			for (int i = 1; i < input.Length; ++i)
			{
				// A dash is dropped only when the character before it in the input was also a
				// dash, so '--' and '---' both become '-'.
				if (input[i] != '-' || input[i - 1] != '-')
				{
					output.Append(input[i]);
				}
			}
			return output.ToString();
		}

		public static string RemoveDuplicateStrings(string value)
		{
			if (value == null)
				return string.Empty;

			StringBuilder builder = new StringBuilder();
			// Words are lower-cased and kept in the order first seen, so 'Red red BLUE' gives 'red
			// blue'.
			string[] split = value.ToLower().Split(' ');
			Dictionary<string, string> duplicateChecker = new Dictionary<string,string>();
			foreach(string curString in split)
			{
				if(curString != null)
				{
					if(!duplicateChecker.ContainsKey(curString))
					{
						builder.Append(curString);
						builder.Append(" ");
						duplicateChecker[curString] = curString;
					}
				}
			}
			return builder.ToString().Trim();
		}
	}
}
