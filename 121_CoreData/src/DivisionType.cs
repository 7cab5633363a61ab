using Core.Sys;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DivisionType
	{
		/// <summary>
		/// Item types other than labor, material and equipment give an empty code.
		/// </summary>
		public static string GetDivTypeCode(DivTypeEnum type)
		{
			switch (type)
			{
				case DivTypeEnum.Labor:	return "L";
				case DivTypeEnum.Material:	return "M";
				case DivTypeEnum.Equipment:return "E";
				default:					return string.Empty;
			}
		}

		/// <summary>
		/// When the code is empty or unknown and cat equals feeCatCode, the result is Others. In every
		/// other such case all four filters are combined.
		/// </summary>
		public static LabelFilters GetFilterFromDivTypeCode(string div, string cat, string feeCatCode)
		{
			switch ((div ?? string.Empty))
			{
				case "L":			return LabelFilters.Labor;
				case "M":			return LabelFilters.Materials;
				case "E":			return LabelFilters.Equipment;
				default:
					if (cat == feeCatCode)
					{
						return LabelFilters.Others;
					}
					break;
			}

			return LabelFilters.Labor | LabelFilters.Materials | LabelFilters.Equipment | LabelFilters.Others;
		}
	}
}
