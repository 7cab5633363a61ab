/*
 * Checks a string against length bounds and character classes (letters, digits, everything else)
 * plus an optional letter case, and returns the first failing reason as a result code. Every
 * constructor and CopyFrom route through Set, which assigns through the property setters. Those
 * setters keep AllowAllSpecialChars and AllowedSpecialChars exclusive: a non-empty list turns
 * allow-all off, and turning allow-all on empties the list. ValidateText checks length first, then
 * passes each character to ValidateChar.
 */
using System;

namespace Sketch.Utils
{
    public class SktTextValidator
    {

        public enum ValidatorResultCode
        {
            OK,
            CantBeEmpty,
            TooShort,
            TooLong,
            InvalidChars
        }

        public enum CharacterCasing
        {
            Normal,
            Upper,
            Lower
        }

        private int _minLength;
        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }

        private int _maxLength;
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        private bool _allowLetters;
        public bool AllowLetters
        {
            get { return _allowLetters; }
            set { _allowLetters = value; }
        }

        private bool _allowNumbers;
        public bool AllowNumbers
        {
            get { return _allowNumbers; }
            set { _allowNumbers = value; }
        }

        private bool _allowAllSpecialChars;
        public bool AllowAllSpecialChars
        {
            get { return _allowAllSpecialChars; }
            set
            {
                // Turning allow-all on drops any explicit list; assigning the empty array leaves
                // the flag alone, because the list setter changes it only for a non-empty list.
                if (value && AllowedSpecialChars.Length > 0)
                {
                    AllowedSpecialChars = new char[0];
                }
                _allowAllSpecialChars = value;
            }
        }

        private char[] _allowedSpecialChars = new char[0];
        public char[] AllowedSpecialChars
        {
            get { return _allowedSpecialChars; }
            set
            {
                // Null becomes an empty array, so Array.IndexOf in ValidateChar always gets a real
                // array.
                _allowedSpecialChars = value ?? new char[0];
                // A non-empty list wins over allow-all, whichever of the two was set last before.
                if (_allowedSpecialChars.Length > 0)
                {
                    _allowAllSpecialChars = false;
                }
            }
        }

        private CharacterCasing _casing;
        public CharacterCasing Casing
        {
            get { return _casing; }
            set { _casing = value; }
        }
        
        // Public Functions
        // -------------------
        public SktTextValidator()
            : this(0, 0, true, true, true, CharacterCasing.Normal)
        { }

        /// <summary>
        /// A null string stays null and is then turned into an empty array by Set.
        /// </summary>
        public SktTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, string allowedSpecialChars, CharacterCasing casing) 
            : this (minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars == null ? (char[])null : allowedSpecialChars.ToCharArray(), casing)
        { }

        public SktTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, 
            char[] allowedSpecialChars)
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, CharacterCasing.Normal, false);
        }

        public SktTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers,
            char[] allowedSpecialChars, CharacterCasing casing)
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, casing, false);
        }

        public SktTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers,
            bool allowAllSpecialChars)
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, null, CharacterCasing.Normal, allowAllSpecialChars);
        }

        public SktTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers,
            bool allowAllSpecialChars, CharacterCasing casing)
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, null, casing, allowAllSpecialChars);
        }

        public SktTextValidator(SktTextValidator v)
        {
            CopyFrom(v);
        }

        public void CopyFrom(SktTextValidator v)
        {
            if (v == null)
            {
                // A null source yields the fully permissive default, which ValidateText accepts
                // without checking anything.
                Set(0, 0, true, true, null, CharacterCasing.Normal, true);
            }
            else
            {
                Set(v.MinLength, v.MaxLength, v.AllowLetters, v.AllowNumbers, v.AllowedSpecialChars, v.Casing, v.AllowAllSpecialChars);
            }
        }

        public ValidatorResultCode ValidateText(string text)
        {
            // This configuration accepts any text, so even null returns OK here before it is
            // turned into an empty string.
            if (_minLength == 0 && _maxLength == 0 && _allowLetters && _allowNumbers && _allowAllSpecialChars && _casing == CharacterCasing.Normal)
            {
                // Default validator, no testing is needed
                return ValidatorResultCode.OK;
            }

            // Null is handled as empty, so with MinLength 1 it reports CantBeEmpty.
            if (text == null)
            {
                text = "";
            }

            int length = text.Length;

            // Zero turns the minimum off; a minimum of 1 reports emptiness on its own, for example
            // "" with minimum 1 gives CantBeEmpty while "ab" with minimum 3 gives TooShort.
            if (_minLength > 0 && length < _minLength)
            {
                if (_minLength == 1)
                {
                    return ValidatorResultCode.CantBeEmpty;
                }
                else
                {
                    return ValidatorResultCode.TooShort;
                }
            }

            // Zero turns the maximum off.
            if (_maxLength > 0 && length > _maxLength)
            {
                return ValidatorResultCode.TooLong;
            }

            // The length checks run first, so a string that is both too long and holds bad
            // characters reports TooLong; the scan stops at the first rejected character.
            for (int p = 0; p < length; p++)
            {
                char c = text[p];
                if (!ValidateChar(c))
                {
                    return ValidatorResultCode.InvalidChars;
                }
            }

            return ValidatorResultCode.OK;
        }

        /// <summary>
        /// Each character falls into exactly one class: letters, checked with char.IsLetter and so
        /// including non-ASCII ones; decimal digits; or everything else, including spaces and
        /// punctuation, which counts as special.
        /// </summary>
        protected bool ValidateChar(char c)
        {
            if (char.IsLetter(c))
            {
                if (!_allowLetters)
                {
                    return false;
                }

                // Only letters with a case are tested, so under Upper "AB" passes and "Ab" fails,
                // while letters that are neither upper nor lower pass under any casing.
                if ((char.IsUpper(c) && _casing == CharacterCasing.Lower) ||
                    (char.IsLower(c) && _casing == CharacterCasing.Upper))
                {
                    return false;
                }

                return true;
            }

            if (char.IsDigit(c))
            {
                return _allowNumbers;
            }

            // A special character passes if all are allowed or it appears in the explicit list.
            return (_allowAllSpecialChars || (Array.IndexOf(_allowedSpecialChars, c) >= 0));
        }

        // Private Functions
        // ------------------
        private void Set(int minLength, int maxLength, bool allowLetters, bool allowNumbers,
            char[] allowedSpecialChars, CharacterCasing casing, bool allowAllSpecialChars)
        {
            MinLength = minLength;
            MaxLength = maxLength;
            AllowLetters = allowLetters;
            AllowNumbers = allowNumbers;
            // Allow-all is set before the list, so when both are given, a non-empty list ends with
            // the flag false; for example ['-'] with true leaves only '-' allowed.
            AllowAllSpecialChars = allowAllSpecialChars;
            AllowedSpecialChars = allowedSpecialChars == null ? new char[0] : allowedSpecialChars;
            Casing = casing;
        }
    }
}
