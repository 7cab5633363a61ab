/*
 * Static yes/no checks on entered names: price-list names and codes, names used for data transfer,
 * and sales tax result variable names. Each check returns false at the first offending character,
 * so callers learn only the verdict, not where it failed. None of them trims the string first.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public static class ValidData
	{
        #region Pricelist validation
        /// <summary>
        /// Characters a price-list name may not contain, including the space. Anything not listed,
        /// such as '_' or non-ASCII letters, passes IsValidCharForPLName.
        /// </summary>
        private const string _invalidPLNameChars = "`~!@#$%^&*()-=+[]{}\\/|;:'\"<>,.? ";
		public static bool IsValidCharForPLName(char c)
		{
			return _invalidPLNameChars.IndexOf(c) < 0;
		}
		
		/// <summary>
		/// A name is valid when no character is in the rejected set and at least one is a letter or
		/// digit. For example, "A_1" passes and "__" fails the second loop. An empty name fails
		/// because neither loop finds a letter.
		/// </summary>
		public static bool IsValidPLName([NotNull] string name)
		{
			int length;
			char currChar;
			bool hasLetterOrNumeric;

			// first check invalid chars
			length = name.Length;
			for (int ii = 0; ii < length; ii++)
			{
				if (IsValidCharForPLName(name[ii]) == false)
				{
					return false;
				}
			}
			// check for letter or digit
			hasLetterOrNumeric = false;
			for (int ii = 0; ii < length; ii++)
			{
				currChar = name[ii];
				if (char.IsLetterOrDigit(currChar) == true)
				{
					hasLetterOrNumeric = true;
					break;
				}
			}

			return hasLetterOrNumeric;
		}

		public static bool IsValidCharForPLCode(char c)
		{
			// Codes reject only whitespace, '|' and backslash; every other character, including
			// '.', is accepted.
			return !(char.IsWhiteSpace(c) || c == '|' || c == '\\');	// backslash
		}

		/// <summary>
		/// An empty code skips the loop and returns true.
		/// </summary>
		public static bool IsValidPLCode([NotNull] string code)
		{
			int length = code.Length;
			for (int ii = 0; ii < length; ii++)
			{
				if (IsValidCharForPLCode(code[ii]) == false)
				{
					return false;
				}
			}

			return true;
		}
        #endregion

        #region Var Report Validation
        /// <summary>
        /// Each character passes only when SysConvert.CodeCharToFilename returns it unchanged. The
        /// whole name must then not be a reserved filename according to
        /// SysConvert.IsReservedFilename.
        /// </summary>
        public static bool IsValidForDataTransfer([NotNull] string name)
        {
            foreach (char c in name)
            {
                if (SysConvert.CodeCharToFilename(c, false) != c)
                {
                    return false;
                }
            }
            if (SysConvert.IsReservedFilename(name))
                return false;

            return true;
        }

        /// <summary>
        /// The name must start with a letter and continue with letters, digits or '_'. For example,
        /// "tax_1" passes, "1tax" fails at index 0, and "tax-1" fails at '-'. An empty name skips
        /// the checks and returns true.
        /// </summary>
        public static bool IsValidateSalesTaxesResultVarName([NotNull] string resultName)
        {
            if (resultName.Length > 0)
            {
                int len = resultName.Length;
                for (int idx = 0; idx < len; ++idx)
                {
                    char c = resultName[idx];
                    if ((idx == 0) && (char.IsLetter(c) == false))
                    {
                        return false;
                    }
                    if ((char.IsLetterOrDigit(c) == false) && (c != '_'))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
