/*
 * Maps division values to fixed three-letter codes and single-letter division codes to default
 * category codes. Unmatched inputs give "UNK" or an empty string instead of throwing.
 */
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Pricelist.Calculations
{
	public class DivType
	{
		#region DivType

		public static string GetDivString(DivTypeEnum div)
		{
			switch (div)
			{
				case DivTypeEnum.Labor: return "RLB";
				case DivTypeEnum.Material: return "MAT";
				case DivTypeEnum.Equipment: return "EQU";
				case DivTypeEnum.HomeownerLabor: return "HLB";

				default: return "UNK";
			}
		}

		/// <summary>
		/// Note that "L" maps to "LAB", while GetDivString gives "RLB" for labor. Any other code,
		/// including null, gives an empty string.
		/// </summary>
		public static string GetDefCatForCmpItems(string divCode)
		{
			// 4.5 STAR #5485 use string switch
			switch (divCode)
			{
				case "M": return "MAT";
				case "L": return "LAB";
				case "E": return "EQU";

				default: break;
			}

			return string.Empty;
		}

		#endregion DivType
	}
}
