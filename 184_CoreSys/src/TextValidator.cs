/*
 * Checks a string against a configurable rule set: optional minimum and maximum length, whether
 * letters and digits are allowed, which other characters are allowed, and a letter-case
 * restriction. Every constructor funnels into Set or CopyFrom, which assign through the property
 * setters so the allow-all flag and the explicit special-character list never end up both active.
 * ValidateText applies the length rules first, then runs ValidateChar on each character, and
 * reports the first failure as a ValidatorResultCode.
 */
using System;

namespace Core.Sys
{
    /// <summary>
    /// Utility class to validate text
    /// </summary>
    public class TextValidator
    {
        #region Public Inner Types

        /// <summary>
        /// Only letters are checked against the casing; digits and other characters pass whatever
        /// the setting.
        /// </summary>
        public enum CharacterCasing
        {
            /// <summary>
            /// Teh default - allows lower, upper or title case text
            /// </summary>
            Normal,
            /// <summary>
            /// Ensures no lower case characters are allowed
            /// </summary>
            Upper,
            /// <summary>
            /// Ensures no upper case characters are allowed
            /// </summary>
            Lower
        }

        /// <summary>
        /// ValidateText returns a single code, checking in this order: length below the minimum,
        /// length above the maximum, then the first bad character.
        /// </summary>
        public enum ValidatorResultCode
        {
            /// <summary>
            /// All validation checks passed
            /// </summary>
            OK,
            /// <summary>
            /// Text was null or empty string and MinLength is 1
            /// </summary>
            CantBeEmpty,
            /// <summary>
            /// Text was shorter than MinLength
            /// </summary>
            TooShort,
            /// <summary>
            /// Text exceeds MaxLength
            /// </summary>
            TooLong,
            /// <summary>
            /// Text contains characters not allowed by the other rules
            /// </summary>
            InvalidChars
        }

        #endregion Public Inner Types

        #region Locals

        /// <summary>
        /// A value of 0 in either length field disables that limit, since ValidateText only tests
        /// limits greater than zero.
        /// </summary>
        private int _minLength;
        private int _maxLength;
        private bool _allowLetters;
        private bool _allowNumbers;
        private bool _allowAllSpecialChars;
        private CharacterCasing _casing;
        /// <summary>
        /// Never null, because both the setter and Set replace null with an empty array.
        /// </summary>
        private char[] _allowedSpecialChars = new char[0];

        #endregion Locals

        #region Construction

        /// <summary>
        /// Resolves to the bool-flag overload with zero limits and everything allowed, which is
        /// exactly the case ValidateText short-circuits to OK.
        /// </summary>
        public TextValidator()
            : this(0, 0, true, true, true, CharacterCasing.Normal)
        {
        }

        /// <summary>
        /// A null string stays null here and becomes an empty list in Set, so only letters and
        /// digits pass, and only if their flags allow them.
        /// </summary>
        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            string allowedSpecialChars
            )
            : this(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars == null ? null : allowedSpecialChars.ToCharArray(),
            CharacterCasing.Normal)
        {
        }

        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            string allowedSpecialChars,
            CharacterCasing casing
            )
            : this(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars == null ? null : allowedSpecialChars.ToCharArray(),
            casing)
        {
        }

        /// <summary>
        /// Passes false for allow-all, so apart from letters and digits only the listed characters
        /// are accepted.
        /// </summary>
        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            char[] allowedSpecialChars
            )
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, CharacterCasing.Normal, false);
        }

        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            char[] allowedSpecialChars,
            CharacterCasing casing
            )
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, casing, false);
        }
        
        /// <summary>
        /// There is no explicit list here: with true all other characters are accepted, and with
        /// false they are all rejected, spaces included.
        /// </summary>
        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            bool allowAllSpecialChars
            )
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, null, CharacterCasing.Normal, allowAllSpecialChars);
        }
        
        public TextValidator(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            bool allowAllSpecialChars,
            CharacterCasing casing
            )
        {
            Set(minLength, maxLength, allowLetters, allowNumbers, null, casing, allowAllSpecialChars);
        }

        /// <summary>
        /// Passing null gives the fully permissive defaults through CopyFrom.
        /// </summary>
        public TextValidator(TextValidator v)
        {
            CopyFrom(v);
        }

        #endregion Construction

        #region Properties

        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        public bool AllowLetters
        {
            get { return _allowLetters; }
            set { _allowLetters = value; }
        }

        public bool AllowNumbers
        {
            get { return _allowNumbers; }
            set { _allowNumbers = value; }
        }

        public bool AllowAllSpecialChars
        {
            get { return _allowAllSpecialChars; }
            // Turning allow-all on clears any explicit list, and turning it off later does not
            // bring that list back.
            set
            {
                // If setting to all special, remove any prev lists
                if (value && AllowedSpecialChars.Length > 0) {
                    AllowedSpecialChars = new char[0];
                }
                _allowAllSpecialChars = value;
            }
        }

        public char[] AllowedSpecialChars
        {
            get { return _allowedSpecialChars; }
            set
            {
                // Null becomes an empty array, and a non-empty list turns allow-all off; an empty
                // list leaves the flag as it was.
                _allowedSpecialChars = value == null ? new char[0] : value;

                // If setting a non-empty list, remove any AllowAll state
                if (_allowedSpecialChars.Length > 0) {
                    _allowAllSpecialChars = false;
                }
            }
        }

        public string AllowedSpecialCharsAsString
        {
            get { return new string(_allowedSpecialChars); }
            // Each character of the string becomes one allowed character, so "-_ " allows hyphen,
            // underscore and space.
            set { AllowedSpecialChars = (value == null ? null : value.ToCharArray()); }
        }

        public CharacterCasing Casing
        {
            get { return _casing; }
            set { _casing = value; }
        }

        #endregion Properties

        #region Public Functions

        public void CopyFrom(TextValidator v)
        {
            if (v == null)
            {
                // A null source resets to the permissive defaults, the same values the
                // parameterless constructor uses.
                Set(0, 0, true, true, null, CharacterCasing.Normal, true);
            }
            else
            {
                // The special-character array is assigned by reference, so afterwards this
                // validator and the source share one array instance.
                Set(v.MinLength, v.MaxLength, v.AllowLetters, v.AllowNumbers, v.AllowedSpecialChars, v.Casing, v.AllowAllSpecialChars);
            }
        }

        public ValidatorResultCode ValidateText(string text)
        {
            // Shortcircuit if the object is set to allow anything
            if (_minLength == 0 && _maxLength == 0 &&
                _allowLetters && _allowNumbers && _allowAllSpecialChars &&
                _casing == CharacterCasing.Normal)
            {
                // This returns before the null handling, so null text is OK under these settings.
                return ValidatorResultCode.OK;
            }

            // make null translate to empty string
            if (text == null) {
                // Null is then treated as length 0, so it fails any minimum of 1 or more with
                // CantBeEmpty or TooShort.
                text = "";
            }

            int length = text.Length;

            // If it's valid with a null text may as well check that before doing anything with it
            if (_minLength > 0 && length < _minLength) {
                // CantBeEmpty is returned only when the minimum is 1, which means the text was
                // empty; a minimum of 3 with "ab" gives TooShort instead.
                if (_minLength == 1) {
                    return ValidatorResultCode.CantBeEmpty;
                }
                return ValidatorResultCode.TooShort;
            }

            // For example, a maximum of 5 with "abcdef" gives TooLong before any character is
            // examined.
            if (_maxLength > 0 && length > _maxLength)
            {
                return ValidatorResultCode.TooLong;
            }

            for (int i = 0; i < length; ++i)
            {
                char c = text[i];

                // The loop stops at the first failing character, and later characters are not
                // checked.
                if (!ValidateChar(c)) {
                    return ValidatorResultCode.InvalidChars;
                }
            }

            return ValidatorResultCode.OK;
        }

        #endregion Public Functions

        #region Internal Methods

        /// <summary>
        /// Each character falls into one class: letter, decimal digit, or everything else. The last
        /// class, which includes whitespace and punctuation, goes through the special-character
        /// rules.
        /// </summary>
        protected bool ValidateChar(char c)
        {
            // Does the new char pass out checks?
            if (Char.IsLetter(c))
            {
                if (!_allowLetters)
                {
                    return false;
                }
                else
                {
                    // Letters that Char.IsUpper and Char.IsLower both report as false pass under
                    // every casing setting.
                    if (Char.IsUpper(c) && _casing == CharacterCasing.Lower ||
                        Char.IsLower(c) && _casing == CharacterCasing.Upper)
                    {
                        return false;
                    }
                }
            }
            else if (Char.IsDigit(c))
            {
                if (!_allowNumbers)
                {
                    return false;
                }
            }
            else
            {
                // With allow-all on, any remaining character is accepted; otherwise it must appear
                // in the explicit list, found by a linear search.
                if (!_allowAllSpecialChars && Array.IndexOf<char>(_allowedSpecialChars, c) == -1)
                {
                    return false;
                }
            }

            return true;
        }

        private void Set(
            int minLength,
            int maxLength,
            bool allowLetters,
            bool allowNumbers,
            char[] allowedSpecialChars,
            CharacterCasing casing,
            bool allowAllSpecialChars
            )
        {
            MinLength = minLength;
            MaxLength = maxLength;
            AllowLetters = allowLetters;
            AllowNumbers = allowNumbers;
            // Allow-all is assigned before the list, so when a non-empty list is given together
            // with true, the list is kept and the flag ends up cleared.
            AllowAllSpecialChars = allowAllSpecialChars;
            AllowedSpecialChars = allowedSpecialChars == null ? new char[0] : allowedSpecialChars;
            Casing = casing;
        }

        #endregion Internal Methods
    }
}
