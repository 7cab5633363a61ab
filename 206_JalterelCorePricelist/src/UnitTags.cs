/*
 * Decides whether a unit carries a given unit tag. Explicit tags take precedence: when any are
 * given, only their names are checked against the tag's string and the unit is ignored; with none,
 * English-base units fall back to a fixed table of unit codes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist
{
	public static class UnitTags
	{
		private static Dictionary<UnitTag, string> _tagsToTagString = new Dictionary<UnitTag, string>
		{
  { UnitTag.UNIT_AREA, "UNIT_AREA" },
  { UnitTag.UNIT_DA, "UNIT_DA" },
  { UnitTag.UNIT_HR, "UNIT_HR" },
  { UnitTag.SY, "SY" },
  { UnitTag.SF, "SF" },
  { UnitTag.M2, "M2" },
  { UnitTag.EA, "EA" },
  { UnitTag.SQ, "SQ" },
  { UnitTag.ApplyPOLsingleItemLimitsToQty, "ApplyPOLsingleItemLimitsToQty" },
  { UnitTag.IncrementQuantityIfDivisionUsed, "IncrementQuantityIfDivisionUsed" }
};
		/// <summary>
		/// ApplyPOLsingleItemLimitsToQty and IncrementQuantityIfDivisionUsed have no entry here, so
		/// without explicit tags they are never found; UNIT_AREA accepts SF, M2 or SM.
		/// </summary>
		private static Dictionary<UnitTag, string[]> _tagsToHardcodedCats = new Dictionary<UnitTag, string[]>
		{
  { UnitTag.UNIT_AREA, new string[3]{ "SF", "M2", "SM" } },
  { UnitTag.UNIT_DA, new string[1]{ "DA" } },
  { UnitTag.UNIT_HR, new string[1]{ "HR" } },
  { UnitTag.SY, new string[1]{ "SY" } },
  { UnitTag.SF, new string[1] { "SF" } },
  { UnitTag.M2, new string[1] { "M2" } },
  { UnitTag.EA, new string[1] { "EA" } },
  { UnitTag.SQ, new string[1] { "SQ" } }
};

		public static bool HasTag(string unit, List<TagNameAndValue> tags, bool isNonEnglishBase, UnitTag targetTag)
		{
			if (tags.Count != 0)
			{
				string result;
				return _tagsToTagString.TryGetValue(targetTag, out result) && tags.Any(t => t.Name == result);
			}
			// E.g. no tags, English base, UNIT_AREA and unit M2: the table contains M2, so the
			// result is true; with a non-English base it is false.
			if (isNonEnglishBase)
				return false;

			string[] source;
			return _tagsToHardcodedCats.TryGetValue(targetTag, out source) && source.Contains(unit);
		}
	}
}
