namespace Jalterel.Core.Pricelist.Calculations
{
	/// <summary>
	/// Division type for Line Items and Assemblies codes
	/// </summary>
	public class DivType
	{
		/// <summary>Labor code string: "L"</summary>
		public const string LaborCode = "L";
		/// <summary>Homeowner labor code string: "H"</summary>
		public const string HomeownerLaborCode = "H";
		/// <summary>Material code string: "M"</summary>
		public const string MaterialCode = "M";
		/// <summary>Equipment code string: "E"</summary>
		public const string EquipmentCode = "E";
		/// <summary>Non-consumable Material code string: "N"</summary>
		public const string MAT_NON_CONT_SUPPLY_CODE = "N";
		/// <summary>Consumable material code string: "C"</summary>
		public const string MAT_CONT_SUPPLY_CODE = "C";
		/// <summary>Labor division string: "RLB"</summary>
		private const string LABOR_STRING = "RLB"; // Labor Retail
		/// <summary>Material division string: "MAT"</summary>
		private const string MATERIAL_STRING = "MAT"; // Material
		/// <summary>Equipment division string: "EQU"</summary>
		private const string EQUIPMENT_STRING = "EQU"; // Equipment
		/// <summary>Homeowner labor division string: "HLB"</summary>
		private const string HOME_LABOR_STRING = "HLB"; // Labor Home Owner
		/// <summary>Unknown division string: "UNK"</summary>
		private const string UNKNOWN_STRING = "UNK"; // Unknown

		/// <summary>
		/// Gets the div type enum given a code or its string value
		/// </summary>
		/// <param name="type">Either the div code (L, M, E, H) or its string value</param>
		/// <returns>the div type enum</returns>
		public static DivTypeEnum GetDivTypeEnum(string type)
		{
			// This treats the input as a one-letter code.
			return GetDivTypeEnum(type, true);
		}

		/// <summary>
		/// Gets the div type enum given a code or its string value
		/// </summary>
		/// <param name="type">Either the div code (L, M, E, H) or its string value based on the state of the code parameter</param>
		/// <param name="code">If the first parameter is the div code (L, M, E, H) or its string value</param>
		/// <returns>the div type enum</returns>
		public static DivTypeEnum GetDivTypeEnum(string type, bool code)
		{
			// Only the first character is examined in code mode, so "Lx" maps to Labor. An empty
			// string throws IndexOutOfRangeException and a null string throws
			// NullReferenceException.
			if (code)
			{
				switch (type[0])
				{
					case 'L':
						return DivTypeEnum.Labor;
					case 'H':
						return DivTypeEnum.HomeownerLabor;
					case 'M':
						return DivTypeEnum.Material;
					case 'E':
						return DivTypeEnum.Equipment;
					default:
						return DivTypeEnum.Unknown;
				}
			}
			// In name mode the whole string must match exactly and case-sensitively, and anything
			// else gives Unknown.
			switch (type)
			{
				case LABOR_STRING:
					return DivTypeEnum.Labor;
				case HOME_LABOR_STRING:
					return DivTypeEnum.HomeownerLabor;
				case MATERIAL_STRING:
					return DivTypeEnum.Material;
				case EQUIPMENT_STRING:
					return DivTypeEnum.Equipment;
				default:
					return DivTypeEnum.Unknown;
			}
		}

		/// <summary>
		/// Gets the div code given its div type enum
		/// </summary>
		/// <param name="div">div type enum</param>
		/// <returns>div code (L, M, E, H)</returns>
		public static string GetDivTypeCode(DivTypeEnum div)
		{
			switch (div)
			{
				case DivTypeEnum.Labor:
					return LaborCode;
				case DivTypeEnum.HomeownerLabor:
					return HomeownerLaborCode;
				case DivTypeEnum.Material:
					return MaterialCode;
				case DivTypeEnum.Equipment:
					return EquipmentCode;
				default:
					// Unknown and unlisted values map to an empty code, not to an "UNK" string.
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the div code given its string value
		/// </summary>
		/// <param name="div">div string ("RLB", "MAT", "EQU", "HLB")</param>
		/// <returns>div code (L, M, E, H)</returns>
		public static string GetDivTypeCode(string div)
		{
			switch (div)
			{
				case LABOR_STRING:
					return LaborCode;
				case HOME_LABOR_STRING:
					return HomeownerLaborCode;
				case MATERIAL_STRING:
					return MaterialCode;
				case EQUIPMENT_STRING:
					return EquipmentCode;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the div code from the LabelFilters
		/// </summary>
		/// <param name="filter">The LabelFilters enumeration of Labor Materials and Equipment</param>
		/// <returns>div code for Labor, Material or Equipment</returns>
		public static string GetDivTypeCode(LabelFilters filter)
		{
			// This map has no homeowner-labor entry, and any other filter gives an empty code.
			switch (filter)
			{
				case LabelFilters.Labor:
					return LaborCode;
				case LabelFilters.Materials:
					return MaterialCode;
				case LabelFilters.Equipment:
					return EquipmentCode;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the div string given the div code
		/// </summary>
		/// <param name="div">div code (L, M, E, H)</param>
		/// <returns>div string: "RLB", "MAT", "EQU" or "HLB" </returns>
		public static string GetDivString(string div)
		{
			// Only the exact single uppercase letters match. Anything else, including lowercase
			// letters, gives "UNK".
			switch (div)
			{
				case "L":
					return LABOR_STRING;
				case "M":
					return MATERIAL_STRING;
				case "E":
					return EQUIPMENT_STRING;
				case "H":
					return HOME_LABOR_STRING;
				default:
					return UNKNOWN_STRING;
			}
		}

		/// <summary>
		/// Gets the div string given the div type enum
		/// </summary>
		/// <param name="div">div type enum</param>
		/// <returns>div string: "RLB", "MAT", "EQU" or "HLB" </returns>
		public static string GetDivString(DivTypeEnum div)
		{
			switch (div)
			{
				case DivTypeEnum.Labor:
					return LABOR_STRING;
				case DivTypeEnum.Material:
					return MATERIAL_STRING;
				case DivTypeEnum.Equipment:
					return EQUIPMENT_STRING;
				case DivTypeEnum.HomeownerLabor:
					return HOME_LABOR_STRING;
				default:
					return UNKNOWN_STRING;
			}
		}

		/// <summary>
		/// Gets the default cat for trips, samples and disposals line item based on div
		/// </summary>
		/// <param name="divCode">Div code for the current line item</param>
		/// <returns>Default category (LAB, MAT, or EQU)</returns>
		public static string GetDefCatForCmpItems(string divCode)
		{
			// Labor maps to "LAB" here rather than "RLB". Homeowner labor and unknown codes give
			// an empty string.
			switch (divCode) 
			{
				case DivType.MaterialCode:
					return DivType.MATERIAL_STRING;
				case DivType.LaborCode:
					return "LAB";
				case DivType.EquipmentCode:
					return DivType.EQUIPMENT_STRING;
				default:
					return string.Empty;
			}
		}
	}
}
