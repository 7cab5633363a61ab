/*
 * Checks user-entered names and codes character by character for price lists, data-transfer names
 * and sales-tax result variables. Each method stands alone.
 */
namespace Jalterel.Core.Project.Busi
{
	using System.Linq;
	using System.Text.RegularExpressions;

	public static class ValidData
	{
		#region PrivateConsts

		/// <summary>
		/// The space character at the end also makes names with spaces invalid.
		/// </summary>
		private const string _invalidPLNameChars = "`~!@#$%^&*()-=+[]{}\\/|;:'\"<>,.? ";

		private const string _invalidDataTransferNameChars = " .\\/:*?\"<>|;,";
		#endregion

		#region Cat4435

		private static bool IsValidCharForDataTransferName(char c)
		{
			return _invalidDataTransferNameChars.Contains(c.ToString()) == false;
		}

		/// <summary>
		/// Determines whether the specified name is a base filename which is reserved 
		/// in the Dos and Windows operating systems independent of any file extension.
		/// </summary>
		/// <param name="name">The filename.</param>
		/// <returns>
		/// 	<c>true</c> if the specified name is a reserved base filename; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsReservedFilename(string name)
		{
			// The anchors make the whole name match, so "COM1" is rejected but "com10" and
			// "console" are not.
			string pattern = @"^((prn)|(con)|(aux)|(nul)|(com\d)|(lpt\d))$";
			return Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase);
		}

		#endregion Cat4435

		#region PriceList Validation

		public static bool IsValidCharForPLName(char c)
		{
			return _invalidPLNameChars.Contains(c.ToString()) == false;
		}

		/// <summary>
		/// Every character must be allowed, and at least one must be a letter or digit. An empty
		/// name returns false, and "__" fails because the underscore is not in the set.
		/// </summary>
		public static bool IsValidPLName(string name)
		{
			var length = name.Length;

			for (var i = 0; i < length; i++)
			{
				if (IsValidCharForPLName(name[i]) == false)
					return false;
			}

			for (var i = 0; i < length; i++)
			{
				if (char.IsLetterOrDigit(name[i]))
					return true;
			}
			return false;
		}

		public static bool IsValidCharForPLCode(char c)
		{
			return !char.IsWhiteSpace(c) && c != '|' && c != '\\';
		}

		/// <summary>
		/// An empty code passes, since All is true for no characters.
		/// </summary>
		public static bool IsValidPLCode(string code)
		{
			return code.Cast<char>().All(IsValidCharForPLCode);
		}

		/// <summary>
		/// The character check already rejects a dot, so a reserved name with an extension such as
		/// "con.txt" fails there before the regex runs.
		/// </summary>
		public static bool IsValidForDataTransfer(string name)
		{
			if (name.Cast<char>().Any(c => IsValidCharForDataTransferName(c) == false))
				return false;

			if (IsReservedFilename(name))
				return false;

			return true;
		}

		/// <summary>
		/// The first character must be a letter, and the rest letters, digits or underscores. For
		/// example, "a_1" passes and "_a" fails. An empty name returns true.
		/// </summary>
		public static bool IsValidateSalesTaxesResultVarName(string resultName)
		{
			if (resultName.Length > 0)
			{
				for (int i = resultName.Length, j = 0; j < i; ++j)
				{
					char ch = resultName[j];
					if ((0 == j) && !char.IsLetter(ch))
					{
						return false;
					}

					if ((!char.IsLetterOrDigit(ch)) && '_' != ch)
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion PriceList Validation
	}
}
