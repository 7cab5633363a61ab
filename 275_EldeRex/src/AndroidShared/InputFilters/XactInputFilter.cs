/*
 * Restricts and formats typed text according to a mask string. The constructor turns the mask into
 * one regex per output position, plus a map of literal characters fixed at certain positions.
 * FilterFormatted checks each incoming character against the regex for the position it would land
 * on, and inserts any literals that come first. The returned text replaces the typed text, and
 * null keeps the typed text unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Text;
using Java.Lang;
using Core.Data;

using Console = System.Console;
using StringBuilder = System.Text.StringBuilder;

namespace EldeRex.AndroidShared.InputFilters
{
    public class XactInputFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// A letter's index here is used to pick its regex from MaskConstants.BuildMaskSetRegEx().
        /// </summary>
        const string MaskTypesAllPossible = "naAtTuUxXcCsShHoWmfgP";

        /// <summary>
        /// Maps an output position to the literal character the mask fixes there.
        /// </summary>
        readonly Dictionary<int, char> _insertionCharMap = new Dictionary<int, char>();
        readonly List<string> _regexList = new List<string>();

        public XactInputFilter(string mask)
        {
            BuildRegex(mask);
        }

        void BuildRegex(string mask)
        {
            var maskChars = mask.ToCharArray();
            StringBuilder repeater = null;
            var escaped = false;
            // Next output position. It always equals _regexList.Count, because every add is paired
            // with an increment.
            var overallIndex = 0;

            for (var i = 0; i < maskChars.Length; i++)
            {
                // Digits build a repeat count for the next mask letter. "3n-4n" yields three 'n'
                // slots, a literal '-' at position 3, then four 'n' slots, eight positions in all.
                if (char.IsNumber(maskChars[i]))
                {
                    if (repeater == null)
                    {
                        repeater = new StringBuilder();
                    }
                    repeater.Append(maskChars[i]);
                }
                else if (MaskTypesAllPossible.Contains(maskChars[i].ToString()))
                {
                    if (escaped)
                    {
                        // An escaped mask type is a literal: it is recorded as an insertion
                        // character with a regex matching only itself, and adds no mask slot.
                        _insertionCharMap.Add(overallIndex, maskChars[i]);
                        _regexList.Add("[" + maskChars[i] + "]");
                        escaped = false;
                        overallIndex++;
                        continue;
                    }
                    if (repeater != null)
                    {
                        var repeats = Convert.ToInt32(repeater.ToString());

                        for (var j = 0; j < repeats; j++)
                        {
                            _regexList.Add(MaskConstants.BuildMaskSetRegEx()[MaskTypesAllPossible.IndexOf(maskChars[i])]);
                            overallIndex++;
                        }
                        repeater = null;
                    }
                    else
                    {
                        _regexList.Add(MaskConstants.BuildMaskSetRegEx()[MaskTypesAllPossible.IndexOf(maskChars[i])]);
                        overallIndex++;
                    }
                }
                else if (maskChars[i] == ':')
                {
                    continue;
                }
                else if (maskChars[i] == '\\')
                {
                    escaped = true;
                }
                else
                {
                    _insertionCharMap.Add(overallIndex, maskChars[i]);
                    _regexList.Add("[" + maskChars[i] + "]");
                    overallIndex++;
                }
            }
        }

        public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest,
            int dstart, int dend)
        {
            // An empty source, as when deleting, returns null so the edit stands.
            if (source.Length() == 0)
            {
                return null;
            }

            var returnSequence = new List<char>();
            for (var i = start; i < end; i++)
            {
                // Position in the field for this character. Past the mask's length the character
                // is dropped.
                var targetIndex = dstart + i;
                if (targetIndex < _regexList.Count)
                {
                    if (returnSequence.Count > i && source.CharAt(i) == returnSequence[i])
                    {
                        continue;
                    }

                    // Literals due at this position are added first. With mask "3n-4n" and field
                    // "123", typing '4' gives dstart 3, so '-' is inserted, the target moves to 4,
                    // '4' matches, and "-4" is returned, leaving "123-4".
                    targetIndex = AddInsertionChars(ref returnSequence, targetIndex);

                    // A character that fails its position's regex is left out. If all are left
                    // out, the empty result blocks the input.
                    if (targetIndex >= _regexList.Count || !Regex.IsMatch(source.CharAt(i).ToString(), _regexList[targetIndex]))
                    {
                        continue;
                    }

                    returnSequence.Add(source.CharAt(i));
                }
            }
            return new Java.Lang.String(new string(returnSequence.ToArray()));
        }

        /// <summary>
        /// Adds consecutive literal characters starting at overallIndex and returns the position
        /// where typed input lands, which is the position after the last consecutive literal.
        /// </summary>
        int AddInsertionChars(ref List<char> returnChars, int overallIndex)
        {
            // Recurses through consecutive literal positions, so "2n--2n" inserts both hyphens
            // before the next digit.
            if (_insertionCharMap.TryGetValue(overallIndex, out var insertionChar))
            {
                if (Regex.IsMatch(insertionChar.ToString(), _regexList[overallIndex]))
                {
                    returnChars.Add(insertionChar);
                }

                overallIndex++;
                overallIndex = AddInsertionChars(ref returnChars, overallIndex);
            }
            return overallIndex;
        }
    }
}
