/*
 * Packs a category and a selector into one item code and splits such codes back apart. Both
 * directions use a fixed three-character category field, so they round-trip for categories of up
 * to three characters and selectors of up to ten without trailing spaces. The file also turns an
 * annual depreciation percentage into a life expectancy and reduces a name to a short grouping
 * code. Every method is static and keeps no state.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;

	public class Item
	{
		/// <summary>
		/// Null parts count as empty. The category is space-padded to width 3 but never cut, so
		/// "AB" and "X" give "AB X", while a four-character category pushes the selector one place
		/// right.
		/// </summary>
		public static string BuildCode(string cat, string sel)
		{
			if (cat == null)
			{
				cat = String.Empty;
			}
			if (sel == null)
			{
				sel = String.Empty;
			}
			return cat.PadRight(3) + sel;
		}

		/// <summary>
		/// Reads characters 0-2 as the category and 3-12 as the selector, trimming trailing spaces,
		/// so "AB X" gives "AB" and "X". Characters past the 13th are ignored, a code under four
		/// characters yields an empty selector, and a null code throws.
		/// </summary>
		public static void ExtractCodePieces(string itemCode, out string cat, out string sel)
		{
			cat = String.Empty;
			sel = String.Empty;
			int StartPosition = 0;
			if (StartPosition <= itemCode.Length)
			{
				cat = new String(itemCode.ToCharArray(), StartPosition, Math.Min(itemCode.Length - StartPosition, 3));
				cat = cat.TrimEnd();
			}

			StartPosition = StartPosition + 3;

			if (StartPosition <= itemCode.Length)
			{
				sel = new String(itemCode.ToCharArray(), StartPosition, Math.Min(itemCode.Length - StartPosition, 10));
				sel = sel.TrimEnd();
			}
		}

		/// <summary>
		/// True when the text contains a colon anywhere; a null argument throws.
		/// </summary>
		public static bool IsCalcXpert(string calc)
		{
			if (calc.IndexOf(':') >= 0)
			{
				return true;
			}
			return false;
		}

		public enum FloorWasteType
		{
			REGULAR,	// Normal carpet waste applies to wall areas.  Pad waste applies to perimeter.  Carpet waste and pad waste are combined in subtotals.
			WOOD			// Waste applies to floor areas.  Separate carpet waste and pad waste are reported in subtotals.
		}

		// To maintain backwards compatibility with the CPPE (CalcCLM), we need to use the "wrong"
		// amount of life expectancy for certain percentages.  See comments below.
		public static double GetCorrectedLifeExpectancy(double annualDeprePercent, bool additionalZeroDecimalTest)
		{
			double retVal = 0;

			// The percentage is scaled by 100 and truncated to an int to choose a case, so 2.5
			// becomes 250 and gives 40, and 14.29 becomes 1429 and gives 7.
			int nAnnualDeprePercent = (int)(annualDeprePercent * 100);
			switch (nAnnualDeprePercent)
			{
				case 50:
					retVal = 200;
					break;
				case 57:
					retVal = 175;
					break;
				case 67:
					retVal = 150;
					break;
				case 83:
					retVal = 120;
					break;
				case 91:
					retVal = 110;
					break;
				case 100:
					retVal = 100;
					break;
				case 105:
					retVal = 95;
					break;
				case 111:
					retVal = 90;
					break;
				case 118:
					retVal = 85;
					break;
				case 125:
					retVal = 80;
					break;
				case 133:
					retVal = 75;
					break;
				case 143:
					retVal = 70;
					break;
				case 154:
					retVal = 65;
					break;
				case 167:
					retVal = 60;
					break;
				case 182:
					retVal = 55;
					break;
				case 200:
					retVal = 50;
					break;
				case 222:
					retVal = 45;
					break;
				case 250:
					retVal = 40;
					break;
				case 256:
					retVal = 39;
					break;
				case 263:
					retVal = 38;
					break;
				case 270:
					retVal = 37;
					break;
				case 278:
					retVal = 36;
					break;
				case 286:
					retVal = 35;
					break;
				case 294:
					retVal = 34;
					break;
				case 303:
					retVal = 33;
					break;
				case 313:
					retVal = 32;
					break;
				case 323:
					retVal = 31;
					break;
				case 333:
					retVal = 30;
					break;
				case 345:
					retVal = 29;
					break;
				case 357:
					retVal = 28;
					break;
				case 370:
					retVal = 27;
					break;
				case 385:
					retVal = 26;
					break;
				case 400:
					retVal = 25;
					break;
				case 417:
					retVal = 24;
					break;
				case 435:
					retVal = 23;
					break;
				case 455:
					retVal = 22;
					break;
				case 476:
					retVal = 21;
					break;
				case 500:
					retVal = 20;
					break;
				case 526:
					retVal = 19;
					break;
				case 556:
					retVal = 18;
					break;
				case 588:
					retVal = 17;
					break;
				case 625:
					retVal = 16;
					break;
				case 667:
					retVal = 15;
					break;
				case 714:
					retVal = 14;
					break;
				// 7.00% is checked before 7.14%, so it gives 15 rather than 14.
				case 700:
					// The whole percentages 7, 8, 12, 13, 14, 15 and 33 take their table value
					// only when additionalZeroDecimalTest is set. Otherwise retVal stays 0 and the
					// fallback below applies, so 13.00 gives 8 with the flag and about 7.69
					// without it.
					if (additionalZeroDecimalTest)
					{
						retVal = 15;
					}

					break;
				case 769:
					retVal = 13;
					break;
				case 800:
					if (additionalZeroDecimalTest)
					{
						// 8.00% gives 12 rather than 12.5.
						retVal = 12;
					}
					break;
				case 833:
					retVal = 12;
					break;
				case 909:
					retVal = 11;
					break;
				case 1000:
					retVal = 10;
					break;
				case 1111:
					retVal = 9;
					break;
				// 12.00% gives 8 rather than 8.3.
				case 1200:
					if (additionalZeroDecimalTest)
					{
						retVal = 8;
					}
					break;
				case 1300:
					if (additionalZeroDecimalTest)
					{
						retVal = 8;
					}
					break;
				case 1250:
					retVal = 8;
					break;

				// 15.00% gives 7 rather than 6.7.
				case 1500:
					if (additionalZeroDecimalTest)
					{
						retVal = 7;
					}
					break;
				case 1400:
					if (additionalZeroDecimalTest)
					{
						retVal = 7;
					}
					break;
				case 1429:
					retVal = 7;
					break;
				case 1667:
					retVal = 6;
					break;
				case 2000:
					retVal = 5;
					break;

				case 2500:
					retVal = 4;
					break;
				case 3333:
					retVal = 3;
					break;
				case 3300:
					if (additionalZeroDecimalTest)
					{
						retVal = 3;
					}
					break;
				case 5000:
					retVal = 2;
					break;
				case 10000:
					retVal = 1;
					break;
			}

			// Backup - in case we don't check all values
			if (Jalterel.Core.Calculations.SysMath.CompareDoubles(retVal, 0.0) == 0)
			{
				// A percentage missing from the table, such as 3.0, falls back to 100 / percent,
				// giving 33.33. Zero or negative input leaves the result at 0.
				if (Jalterel.Core.Calculations.SysMath.CompareDoubles(annualDeprePercent, 0.0) > 0)
				{
					retVal = 1 / annualDeprePercent * 100;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Walks at most the first 12 characters. It keeps ASCII digits, underscores and letters in
		/// the Ll, Lu, Lt and Lo categories, turns spaces and slashes into underscores and drops
		/// the rest, so "Wall/Trim 2!" gives "Wall_Trim_2". The result can be shorter than 12, and
		/// a null name throws.
		/// </summary>
		public static string ConvertInvalidGroupingCode(string codeName)
		{
			string sNewGroupingCode = String.Empty;

			for (int c = 0; c < codeName.Length && c < 12; c++)
			{

				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[0-9\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]");
				if (regex.IsMatch(codeName[c].ToString()))
				{
					sNewGroupingCode = sNewGroupingCode + codeName[c].ToString();
				}
				else
				{
					if (codeName[c].CompareTo(' ') == 0 || codeName[c].CompareTo('/') == 0)
					{
						sNewGroupingCode += "_";
					}
				}

			}
			return sNewGroupingCode;
		}

	}
}
