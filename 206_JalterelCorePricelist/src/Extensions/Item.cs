/*
 * Static helpers for item codes and item values. Codes are fixed-width: a category padded to 3
 * characters, a selector padded to 10, then one activity character. BuildCode produces that layout
 * and ExtractCodePieces reads it back. The class also holds -1 sentinel IDs and checks for
 * calculation strings that contain a colon. GetCorrectedLifeExpectancy turns an annual
 * depreciation percentage into years, first by a lookup table and then by a formula.
 * ConvertInvalidGroupingCode reduces a name to a short code of word characters.
 */
using System.Text.RegularExpressions;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class Item
	{
		public readonly static decimal MISC_GROUP_ID = -1;
		public readonly static decimal MISC_STORE_ID = -1;
		public readonly static decimal MISC_ITEM_ID = -1;
		public const string DefaultMiscCalc = "1";

		public enum FloorWasteType
		{
			REGULAR,
			WOOD
		}

		/// <summary>
		/// Null parts become empty strings. Padding makes the selector start at index 3, for
		/// example "AB","X" → "AB X". A category longer than 3 characters is not truncated, so the
		/// selector would start later.
		/// </summary>
		public static string BuildCode(string cat, string sel)
		{
			return (cat ?? "").PadRight(3)
				 + (sel ?? "");
		}

		/// <summary>
		/// There is no null handling here. The selector is padded to 10 characters, so the activity
		/// sits at index 13: "ACT","DOR","+" → "ACT" + "DOR       " + "+".
		/// </summary>
		public static string BuildCode(string cat, string sel, string act)
		{
			return cat.PadRight(3)
				 + sel.PadRight(10)
				 + act;
		}

		/// <summary>
		/// Takes up to 3 characters as the category and the next up to 10 as the selector, and
		/// trims trailing spaces from each. Characters from index 13 onward are ignored. For "AB",
		/// the category is "AB" and the selector stays "" because position 3 is past the end.
		/// </summary>
		public static void ExtractCodePieces(this string itemCode, out string cat, out string sel)
        {
            cat = string.Empty;
            sel = string.Empty;

            int startPos = 0;

            if (startPos <= itemCode.Length)
            {
                cat = new string(itemCode.ToCharArray(), startPos, System.Math.Min(itemCode.Length - startPos, 3));
                cat = cat.TrimEnd();
            }

			startPos += 3;

            if (startPos <= itemCode.Length)
            {
                sel = new string(itemCode.ToCharArray(), startPos, System.Math.Min(itemCode.Length - startPos, 10));
                sel = sel.TrimEnd();
            }
        }

		/// <summary>
		/// True when the calculation text contains a colon anywhere.
		/// </summary>
		public static bool IsCalcXpert(string calc)
		{
			return (calc.IndexOf(':') >= 0);
		}

		//=============================================================================
		// Corrects the life expectancy value based on annual depreciation percentage
		//

		public static double GetCorrectedLifeExpectancy(double annualDeprePercent, bool additionalZeroDecimalTest)
		{
			// The percentage is in percent units. It is scaled by 100 and truncated, then looked
			// up in the table. For example, 2.5 → 250 → 40 years.
			double result = 0.0;
			// The cast truncates toward zero, so 0.999 becomes 99, not 100. That value misses the
			// table and goes to the formula.
			int percInt = (int)(annualDeprePercent * 100);
			switch (percInt)
			{
				case 50:    // 100% / 50% = 200 year life expectancy
					result = 200;
					break;
				case 57:
					result = 175;
					break;
				case 67:
					result = 150;
					break;
				case 83:
					result = 120;
					break;
				case 91:
					result = 110;
					break;
				case 100:
					result = 100;
					break;
				case 105:
					result = 95;
					break;
				case 111:
					result = 90;
					break;
				case 118:
					result = 85;
					break;
				case 125:
					result = 80;
					break;
				case 133:
					result = 75;
					break;
				case 143:
					result = 70;
					break;
				case 154:
					result = 65;
					break;
				case 167:
					result = 60;
					break;
				case 182:
					result = 55;
					break;
				case 200:
					result = 50;
					break;
				case 222:
					result = 45;
					break;
				case 250:
					result = 40;
					break;
				case 256:
					result = 39;
					break;
				case 263:
					result = 38;
					break;
				case 270:
					result = 37;
					break;
				case 278:
					result = 36;
					break;
				case 286:
					result = 35;
					break;
				case 294:
					result = 34;
					break;
				case 303:
					result = 33;
					break;
				case 313:
					result = 32;
					break;
				case 323:
					result = 31;
					break;
				case 333:
					result = 30;
					break;
				case 345:
					result = 29;
					break;
				case 357:
					result = 28;
					break;
				case 370:
					result = 27;
					break;
				case 385:
					result = 26;
					break;
				case 400:
					result = 25;
					break;
				case 417:
					result = 24;
					break;
				case 435:
					result = 23;
					break;
				case 455:
					result = 22;
					break;
				case 476:
					result = 21;
					break;
				case 500:
					result = 20;
					break;
				case 526:
					result = 19;
					break;
				case 556:
					result = 18;
					break;
				case 588:
					result = 17;
					break;
				case 625:
					result = 16;
					break;
				case 667:
					result = 15;
					break;
				case 714:
					result = 14;
					break;
				case 769:
					result = 13;
					break;
				case 833:
					result = 12;
					break;
				case 909:
					result = 11;
					break;
				case 1000:
					result = 10;
					break;
				case 1111:
					result = 9;
					break;
				case 1250:
					result = 8;
					break;
				case 1429:
					result = 7;
					break;
				case 1667:
					result = 6;
					break;
				case 2000:
					result = 5;
					break;
				case 2500:
					result = 4;
					break;
				case 3333:
					result = 3;
					break;
				case 5000:
					result = 2;
					break;
				case 10000:
					result = 1;
					break;
				default:       //more complex rounding test for 0 decimal places
					// Only whole-number percentages listed here get a table value. For example,
					// with the flag set, 7.0 → 700 → 15. Any other value leaves result at 0.
					if (additionalZeroDecimalTest)
					{
						switch (percInt)
						{
							case 700:
								result = 15;
								break;
							case 800:
								result = 12;
								break;
							case 1200:
							case 1300:
								result = 8;
								break;
							case 1400:
							case 1500:
								result = 7;
								break;
							case 3300:
								result = 3;
								break;
						}
					}
					break;
			}

			// Fallback when nothing matched and the percentage is positive: 3.0 → 100/3 ≈ 33.33. A
			// zero or negative percentage that misses the table returns 0.
			if (SysMath.CompareDoubles(result, 0.0) == 0 && SysMath.CompareDoubles(annualDeprePercent, 0.0) > 0)
			{
				//if there is no corresponding useful life and there is a valid depr %, calc useful life
				result = ((1.0 / annualDeprePercent) * 100);
			}

			return result;
		}

		/// <summary>
		/// Looks at no more than the first 12 characters. It keeps ASCII digits, letters and
		/// underscores, turns spaces and slashes into underscores, and drops everything else. For
		/// example, "Wall/Ceil-1 x" → "Wall_Ceil1_": the '-' is dropped and the 'x' lies past
		/// position 12.
		/// </summary>
		public static string ConvertInvalidGroupingCode(string codeName)
		{
			string grouping_Code = "";

			for (int i = 0; i < codeName.Length && i < 12; i++)
			{
				Regex rgx = new Regex(@"[0-9\p{Ll}\p{Lu}\p{Lt}\p{Lo}_]");
				if (rgx.IsMatch(codeName[i].ToString()))
				{
					grouping_Code = grouping_Code + codeName[i].ToString();
				}
				else if (codeName[i].CompareTo(' ') == 0 || codeName[i].CompareTo('/') == 0)
				{
					grouping_Code = grouping_Code + '_';
				}
			}

			return grouping_Code;
		}
	}
}
