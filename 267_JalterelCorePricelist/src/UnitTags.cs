/*
 * Decides whether a unit carries a given unit tag. When tags are supplied, only they decide: the
 * target's name from _tagsToTagString must appear among the tag names, and unit is not consulted.
 * With no tags, English-base units fall back to the fixed unit-code lists in _tagsToHardcodedCats.
 * Non-English-base units then get false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist
{
    public static class UnitTags
    {
        public static bool HasTag(string unit, List<TagNameAndValue> tags, bool isNonEnglishBase, UnitTag targetTag)
        {
            if (tags.Count > 0)
            {
                string tagString;

                if (!_tagsToTagString.TryGetValue(targetTag, out tagString))
                {
                    return false;
                }

                // For example, UNIT_AREA needs a tag named exactly "UNIT_AREA"; the tag values are
                // not examined.
                return tags.Any(t => t.Name == tagString);
            }
            if (!isNonEnglishBase)
            {
                string[] stringArray;

                if (!_tagsToHardcodedCats.TryGetValue(targetTag, out stringArray))
                {
                    return false;
                }

                // Exact, case-sensitive match. With no tags, "SF", "M2" or "SM" count as
                // UNIT_AREA, but "sf" does not.
                return stringArray.Contains(unit);
            }
            return false;
        }

        #region Unit tag behavor

        private static Dictionary<UnitTag, string> _tagsToTagString = new Dictionary<UnitTag, string>
        {
            {UnitTag.UNIT_AREA, "UNIT_AREA"},
            {UnitTag.UNIT_DA, "UNIT_DA"},
            {UnitTag.UNIT_HR, "UNIT_HR"},
            {UnitTag.SY, "SY"},
            {UnitTag.SF, "SF"},
            {UnitTag.M2, "M2"},
            {UnitTag.EA, "EA"},
            {UnitTag.SQ, "SQ"}
        };

        /// <summary>
        /// Fallback unit codes per tag, used only when no tags are given and the base is English.
        /// </summary>
        private static Dictionary<UnitTag, string[]> _tagsToHardcodedCats = new Dictionary<UnitTag, string[]>
        {
            {UnitTag.UNIT_AREA, new[] {"SF","M2","SM"}},
            {UnitTag.UNIT_DA, new[] {"DA"}},
            {UnitTag.UNIT_HR, new[] {"HR"}},
            {UnitTag.SY, new[] {"SY"}},
            {UnitTag.SF, new[] {"SF"}},
            {UnitTag.M2, new[] {"M2"}},
            {UnitTag.EA, new[] {"EA"}},
            {UnitTag.SQ, new[] {"SQ"}}
        };

        #endregion
    }
}
