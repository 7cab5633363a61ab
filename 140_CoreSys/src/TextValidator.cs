/*
 * Checks a string against configurable rules: minimum and maximum length, whether letters and
 * digits are allowed, which other characters are allowed, and a required letter case. ValidateText
 * runs the length checks first, then tests each character with ValidateChar, and returns the first
 * failure it finds as a result code. Allowing every special character and listing specific allowed
 * ones are kept mutually exclusive by the two property setters. All constructors and CopyFrom go
 * through Set, which assigns those two in an order that lets a non-empty list win.
 */
using System;

namespace Core.Sys
{
	/// <summary>
	/// This class is used by UI classes to validate text.
	/// </summary>
	public class TextValidator
	{
		/////////////////////////////////////////////////////////////////////////

		public enum ValidatorResultCode
		{
			/// <summary>
			/// Text was OK
			/// </summary>
			OK = 0,

			/// <summary>
			/// Text can't be empty
			/// </summary>
			CantBeEmpty,

			/// <summary>
			/// Text was too short
			/// </summary>
			TooShort,

			/// <summary>
			/// Text was too long.
			/// </summary>
			TooLong,

			/// <summary>
			/// Text contained disallowed characters
			/// </summary>
			InvalidChars,
		}

		/////////////////////////////////////////////////////////////////////////

		public int MinLength { get { return _minLength; } set { _minLength = value; } }
		public int MaxLength { get { return _maxLength; } set { _maxLength = value; } }
		public bool AllowLetters { get { return _allowLetters; } set { _allowLetters = value; } }
		public bool AllowNumbers { get { return _allowNumbers; } set { _allowNumbers = value; } }
		/// <summary>
		/// Turning on "allow all" empties the explicit list, so the two settings never both apply.
		/// </summary>
		public bool AllowAllSpecialChars { get { return _allowAllSpecialChars; } set { if (true == value && _allowedSpecialChars.Length > 0) _allowedSpecialChars = new char[] { }; _allowAllSpecialChars = value; } }
		/// <summary>
		/// Null is stored as an empty array. A non-empty list switches "allow all" off.
		/// </summary>
		public char[] AllowedSpecialChars { get { return _allowedSpecialChars; } set { _allowedSpecialChars = value ?? new char[] { }; if (_allowedSpecialChars.Length > 0) _allowAllSpecialChars = false; } }
		public string AllowedSpecialCharsAsString { get { return new string(_allowedSpecialChars); } set { AllowedSpecialChars = value == null ? null : value.ToCharArray(); } }
		public CharacterCasing Casing { get { return _casing; } set { _casing = value; } }

		/// <summary>
		/// Fully permissive: no length limits, any characters, any case. This matches the shortcut
		/// at the top of ValidateText.
		/// </summary>
		public TextValidator()
			: this(0, 0, true, true, true, CharacterCasing.Normal)
		{ }
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, string allowedSpecialChars)
			: this(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars == null ? null : allowedSpecialChars.ToCharArray(), CharacterCasing.Normal)
		{ }
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, string allowedSpecialChars, CharacterCasing casing)
			: this(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars == null ? null : allowedSpecialChars.ToCharArray(), casing)
		{ }
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, char[] allowedSpecialChars)
		{
			Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, CharacterCasing.Normal, false);
		}
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, char[] allowedSpecialChars, CharacterCasing casing)
		{
			Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, casing, false);
		}
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, bool allowAllSpecialChars)
		{
			Set(minLength, maxLength, allowLetters, allowNumbers, null, CharacterCasing.Normal, allowAllSpecialChars);
		}
		public TextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, bool allowAllSpecialChars, CharacterCasing casing)
		{
			Set(minLength, maxLength, allowLetters, allowNumbers, null, casing, allowAllSpecialChars);
		}
		public TextValidator(TextValidator v)
		{
			CopyFrom(v);
		}

		public void CopyFrom(TextValidator v)
		{
			// Copying from null resets the validator to the fully permissive settings.
			if (null == v)
				Set(0, 0, true, true, null, CharacterCasing.Normal, true);
			else
				Set(v.MinLength, v.MaxLength, v.AllowLetters, v.AllowNumbers, v.AllowedSpecialChars, v.Casing, v.AllowAllSpecialChars);
		}

		public ValidatorResultCode ValidateText(string text)
		{
			// Empty validator:
			if ( _minLength==0 && _maxLength==0 &&
				_allowLetters && _allowNumbers && _allowAllSpecialChars && _casing==CharacterCasing.Normal)
				return ValidatorResultCode.OK;

			// Test text chars.
			text = text ?? "";

			// Test string length:
			var len = text.Length;
			// A value of 0 means no limit. This holds for both MinLength and MaxLength.
			if (_minLength > 0)
			{
				if (len < _minLength)
				{
					// A minimum of 1 can only fail on an empty string, so it gets the more
					// specific code. Example: MinLength 3 with "ab" gives TooShort.
					if (1 == _minLength)
						return ValidatorResultCode.CantBeEmpty;
					return ValidatorResultCode.TooShort;
				}
			}
			if (_maxLength > 0)
			{
				if (len > _maxLength)
					return ValidatorResultCode.TooLong;
			}

			// Test characters:
			for (var i = 0; i < len; ++i)
			{
				var ch = text[i];
				if (true != ValidateChar(ch))
					return ValidatorResultCode.InvalidChars;
			}

			return ValidatorResultCode.OK;
		}
		protected bool ValidateChar(char c)
		{
			if (Char.IsLetter(c))
			{
				if (true != _allowLetters)
					return false;
				// The casing rule only applies to cased letters. Letters that are neither upper
				// nor lower case pass under any setting.
				if (true == Char.IsUpper(c) && CharacterCasing.Lower == _casing
					|| true == Char.IsLower(c) && CharacterCasing.Upper == _casing)
					return false;
			}
			else
			{
				if (Char.IsDigit(c))
				{
					if (true != _allowNumbers)
						return false;
				}
				else
				{
					// Anything that is neither a letter nor a digit, whitespace included, counts
					// as a special character.
					if (true != _allowAllSpecialChars)
					{
						if (Array.IndexOf(_allowedSpecialChars, c) < 0)
							return false;
					}
				}
			}

			return true;
		}

		/////////////////////////////////////////////////////////////////////////

		private int _minLength;
		private int _maxLength;
		private bool _allowLetters;
		private bool _allowNumbers;
		private bool _allowAllSpecialChars;
		private char[] _allowedSpecialChars = new char[] { };
		private CharacterCasing _casing;

		private void Set(int minLength, int maxLength, bool allowLetters, bool allowNumbers, char[] allowedSpecialChars, CharacterCasing casing, bool allowAllSpecialChars)
		{
			MinLength = minLength;
			MaxLength = maxLength;
			AllowLetters = allowLetters;
			AllowNumbers = allowNumbers;
			// This assignment must come before AllowedSpecialChars. If both are given, a non-empty
			// list then clears "allow all" rather than being wiped by it.
			AllowAllSpecialChars = allowAllSpecialChars;
			AllowedSpecialChars = allowedSpecialChars ?? new char[] { };
			Casing = casing;
		}

		/// <summary>
		/// Normal places no case restriction. Upper rejects lowercase letters, and Lower rejects
		/// uppercase ones.
		/// </summary>
		public enum CharacterCasing
		{
			Normal = 0,
			Upper,
			Lower,
		}
	}
}
