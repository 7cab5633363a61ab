/*
 * Turns the base validator's result code into a Result with a result code and a localized message,
 * and strips characters the base validator rejects. ValidateText calls base.ValidateText, maps
 * each ValidatorResultCode to a ResultCodes value and a string resource, and for the two length
 * failures puts the limit into the message's "%2" placeholder. RemoveInvalidChars tests each
 * character with base.ValidateChar. The constructors only forward to the base.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    [Serializable]
    public class SketchTextValidator : SktTextValidator
    {
        public SketchTextValidator() : base()
        {
        }

        /// <summary>
        /// Unlike the char[] and bool overloads without a casing, this string overload passes
        /// CharacterCasing.Normal to the base itself.
        /// </summary>
        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, string allowedSpecialChars) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, CharacterCasing.Normal)
        {
        }

        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, string allowedSpecialChars, CharacterCasing casing) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, casing)
        {
        }

        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, char[] allowedSpecialChars) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars)
        {
        }

        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, char[] allowedSpecialChars, CharacterCasing casing) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowedSpecialChars, casing)
        {
        }

        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, bool allowAllSpecialChars) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowAllSpecialChars)
        {
        }

        public SketchTextValidator(int minLength, int maxLength, bool allowLetters, bool allowNumbers, bool allowAllSpecialChars, CharacterCasing casing) :
            base(minLength, maxLength, allowLetters, allowNumbers, allowAllSpecialChars, casing)
        {
        }

        public SketchTextValidator(SktTextValidator validator) :
            base(validator)
        {
        }

        public Result ValidateText(string text)
        {
            ValidatorResultCode vrc;

            Result result = new Result();
            // Stays empty unless a length limit applies, and "%2" is replaced only when it is
            // non-empty; for example, MinLength 3 with a TooShort result gives temp "3", and that
            // value replaces "%2" in the description.
            string temp = "";

            vrc = base.ValidateText(text);

            switch (vrc)
            {
                case ValidatorResultCode.CantBeEmpty:
                    result.Set(ResultCodes.RC_NAME_EMPTY, RC.GetStr("IDS_TEXT_CANT_BE_EMPTY"));
                    break;

                case ValidatorResultCode.TooShort:
                    result.Set(ResultCodes.RC_NAME_TOO_SHORT, RC.GetStr("IDS_TEXT_TOO_SHORT"));
                    temp += MinLength.ToString();
                    break;

                case ValidatorResultCode.TooLong:
                    result.Set(ResultCodes.RC_NAME_TOO_LONG, RC.GetStr("IDS_TEXT_TOO_LONG"));
                    temp += MaxLength.ToString();
                    break;

                case ValidatorResultCode.InvalidChars:
                    result.Set(ResultCodes.RC_NAME_INVALID_CHARS, RC.GetStr("IDS_TEXT_INVALID_CHARS"));
                    break;

                // A passing text returns the Result exactly as it was constructed.
                case ValidatorResultCode.OK:
                    break;

                // Any other code gets RC_BAD_ARGUMENT with no message, and since temp is empty no
                // placeholder replacement is tried.
                default:
                    result.Set(ResultCodes.RC_BAD_ARGUMENT);
                    break;
            }

            if (temp.Length > 0)
            {
                result.Desc = result.Desc.Replace("%2", temp);
            }

            return result;
        }

        public string RemoveInvalidChars(string text)
        {
            // Removing a character shifts the rest left, so i is stepped back to test the new
            // character at the same index; for "a#b" with '#' rejected, index 1 is removed, giving
            // "ab", and 'b' is checked next. Empty text comes back unchanged, and null text throws
            // on text.Length.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];

                if (!base.ValidateChar(c))
                {
                    text = text.Remove(i, 1);

                    i--;
                }
            }

            return text;
        }
    }
}
