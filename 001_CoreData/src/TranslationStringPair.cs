/*
 * Translates single strings between their real and display forms in both directions, optionally
 * ignoring case. Add fills two dictionaries after resolving the SAME_AS_ENGLISH marker, and the
 * lookup methods fall back to returning their argument when no translation is stored. The
 * numeric-suffix variants first try the whole string, then split off trailing digits with
 * SplitSuffix, translate the remaining base and reattach the suffix. CheckDispSameAsEnglish is
 * also used by TranslationCodeAndDescUniquePair.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;

namespace Core.Data
{
    // ================================================================================================================
    public class TranslationStringPair
    {
        /// <summary>
        /// Read by Add and by both lookups, which must lower-case the same way for keys to match.
        /// </summary>
        private readonly bool _ignoreCase;
        // --------------------------------------------------------------------------------------------------------------
        public TranslationStringPair([NotNull] bool ignoreCase)
        {
            _ignoreCase = ignoreCase;
        }
        
        private readonly Dictionary<string, string> _realToDisp = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _dispToReal = new Dictionary<string, string>();
        // --------------------------------------------------------------------------------------------------------------
        internal static void CheckDispSameAsEnglish([NotNull] string real, [NotNull] ref string disp)
        {
            // A display value of exactly "SAME_AS_ENGLISH" is replaced by the real text; hardCoded
            // records whether that happened and is passed on to the debug flagging below.
            var hardCoded = disp == "SAME_AS_ENGLISH";
            if (hardCoded)
            {
                disp = real;
            }

            // Flagging runs when the debug setting is on or when a file of that name exists, the
            // relative path being resolved against the current directory; the returned text
            // replaces disp.
            if (DebugMode.TranslationPendingIndicator || System.IO.File.Exists("Ixrerio.UI.Debugging.dll"))
            {
                disp = DebugResourceManager.FlagPendingOrSameAsEnglish(real, disp, hardCoded);
            }
        }
        // --------------------------------------------------------------------------------------------------------------
        public void Add([NotNull] string real, [NotNull] string disp)
        {
            CheckDispSameAsEnglish(real, ref disp);
            
            var realKeyForAdd = real;
            var dispKeyForAdd = disp;   // used for adding the reverse translation
            // Only the keys are lower-cased; the stored values keep their case. Lookups
            // lower-case their argument too when ignoreCase is set.
            if (_ignoreCase)
            {
                realKeyForAdd = real.ToLower();
                dispKeyForAdd = disp.ToLower();
            }
            _realToDisp[realKeyForAdd] = disp; // use the unlowered-string in the description, to preserve case
            // Both directions are overwritten on repeated keys, so when two real strings share one
            // display string, DisplayToReal returns the one added last.
            _dispToReal[dispKeyForAdd] = real;
        }

        // --------------------------------------------------------------------------------------------------------------
        [NotNull]
        public string RealToDisplay([NotNull] string real)
        {
            string ret;
            // The ret != null test sends a stored null value to the fallback, which returns the
            // argument unchanged.
            if (_realToDisp.TryGetValue(_ignoreCase ? real.ToLower() : real, out ret) && ret != null)
            {
                return ret;
            }

            return real;
        }
        // --------------------------------------------------------------------------------------------------------------
        [NotNull]
        public string DisplayToReal([NotNull] string disp)
        {
            string ret;
            if (_dispToReal.TryGetValue(_ignoreCase ? disp.ToLower() : disp, out ret) && ret != null)
            {
                return ret;
            }

            return disp;
        }

        // --------------------------------------------------------------------------------------------------------------
        public string RealToDisplayWithNumericSuffix([NotNull] string real)
        {
            return TranslateStringWithNumericSuffix(real, RealToDisplay);
        }
        // --------------------------------------------------------------------------------------------------------------
        public string DisplayToRealWithNumericSuffix([NotNull] string disp)
        {
            return TranslateStringWithNumericSuffix(disp, DisplayToReal);
        }
        private delegate string StringTranslator(string original);

        // --------------------------------------------------------------------------------------------------------------
        private static string TranslateStringWithNumericSuffix([NotNull] string original, [NotNull] StringTranslator translateFunction)
        {
            // String != compares contents, so a translation identical to the input counts as no
            // translation and the suffix split is tried.
            var translation = translateFunction.Invoke(original);
            if (translation != original)
            {
                return translation;
            }

            // The original string might end in a numeric suffix, which might have a space before it, which we want to preserve.
            // We can look up just the first part of the string if SplitSuffix returns true and the first part has some translation.
            string basePart, numeric;
            // E.g. "Room 12" with only "Room" -> "Salle" stored: the full lookup fails,
            // SplitSuffix gives "Room" and " 12", and the result is "Salle 12".
            if (SplitSuffix(original, out basePart, out numeric))
            {
                translation = translateFunction.Invoke(basePart);
                if (translation != basePart)
                {
                    return translation + numeric;
                }
            }

            return original;
        }

        /// <summary>
        /// Splits trailing digits (any char.IsNumber character) off a string, leaving any
        /// whitespace before them on the suffix. Returns false for strings shorter than two
        /// characters, strings without trailing digits and strings made only of digits.
        /// </summary>
        public static bool SplitSuffix([NotNull] string realStr, [CanBeNull] out string baseStr, out string numericSuffix)
        {
            baseStr = null;
            numericSuffix = null;

            var at = realStr.Length - 1;

            if (at < 1)
            {
                return false;
            }

            // Skip over the trailing digits
            while (at >= 0  && char.IsNumber(realStr[at]))
            {
                at--;
            }

            if (at < 0  ||  at == realStr.Length - 1)
            {
                return false;
            }

            // Trimming moves the spaces into the suffix: for "Room 12" at ends at 4, the base is
            // "Room " trimmed to "Room", and the suffix is " 12". A base made only of spaces trims
            // to empty.
            baseStr = realStr.Substring(0, at + 1).TrimEnd();
            numericSuffix = realStr.Substring(baseStr.Length);

            return true;
        }
    }
}
