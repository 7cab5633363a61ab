/*
 * Translates between category codes, PLCategoryType values and category descriptions using two
 * static lookup tables built once when the class is first used. Many codes map to one type, so the
 * code-to-type lookup is direct while the type-to-codes lookup scans the whole code table. Lookups
 * that find nothing fall back instead of throwing: an unknown code yields UserEnteredMISC and a
 * type without a description yields an empty string. Because of the fallback, an unknown code and
 * a code listed under UserEnteredMISC give the same result.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Res;
using Ixrerio.Data;

namespace Shared.Data
{
	public static class PLCategoryTypeHelper
	{

		/// <summary>
		/// The lookup is exact and case-sensitive because the table uses the default string
		/// comparer: "APM" gives Appliances, but "apm" falls through to UserEnteredMISC. A null
		/// code makes TryGetValue throw ArgumentNullException rather than reaching the fallback.
		/// </summary>
		public static PLCategoryType GetPLCategoryTypeFromCategoryCode(string categoryCode)
		{
			PLCategoryType category;
		    if (_categoryCodeToPLCategoryType.TryGetValue(categoryCode, out category))
		    {
		        return category;
		    }
		    // With this fallback, callers get a usable category for any non-null code, including
		    // one that has no entry in the table.
		    return PLCategoryType.UserEnteredMISC;
		}

		/// <summary>
		/// Scans every pair in the code table and keeps the keys whose value matches, so the cost
		/// grows with the table size. For example, Appliances gives APM, APP and APS, and
		/// UserEnteredMISC gives USR, CAS, CRD, DOC and FEC. A type with no codes gives an empty
		/// list, never null. The list order follows dictionary enumeration, which is not a
		/// documented order, so callers should not rely on it.
		/// </summary>
		public static List<string> GetCategoryCodesFromPLCategoryType(PLCategoryType pLCategoryType)
		{
		    return
		        _categoryCodeToPLCategoryType.Where(kvp => kvp.Value == pLCategoryType)
		            .Select(kvp => kvp.Key)
		            .ToList();
		}

		/// <summary>
		/// Looks the type up in the description table. PRM and UserEnteredMISC share the same
		/// description, so the text alone does not tell them apart.
		/// </summary>
		public static string GetCategoryDescriptionFromPLCategoryType(PLCategoryType pLCategoryType)
		{
		    string categoryDescription;
		    if (_plCategoryTypeToDescription.TryGetValue(pLCategoryType, out categoryDescription))
		    {
		        return categoryDescription;
		    }
		    // Returns an empty string, never null, when the type has no entry.
		    return string.Empty;
		}

		/// <summary>
		/// Code-to-type table. Keys must be unique: a repeated code in this initializer throws
		/// ArgumentException during type initialization, which surfaces as
		/// TypeInitializationException on first use of any member, not only this lookup. Each code
		/// maps to exactly one type, but a type may own many codes, so a new code needs only a new
		/// entry here to be found by both code lookups.
		/// </summary>
		private static readonly Dictionary<string, PLCategoryType> _categoryCodeToPLCategoryType =
			new Dictionary<string, PLCategoryType>
			{
				{"APM",PLCategoryType.Appliances},
				{"APP",PLCategoryType.Appliances},
				{"APS",PLCategoryType.Appliances},

				{"AMA",PLCategoryType.ContentsHandling},
				{"ANT",PLCategoryType.ContentsHandling},
				{"ARC",PLCategoryType.ContentsHandling},
				{"ART",PLCategoryType.ContentsHandling},
				{"BGE",PLCategoryType.ContentsHandling},
				{"BMP",PLCategoryType.ContentsHandling},
				{"CCE",PLCategoryType.ContentsHandling},
				{"CLH",PLCategoryType.ContentsHandling},
				{"CLM",PLCategoryType.ContentsHandling},
				{"CMP",PLCategoryType.ContentsHandling},
				{"CON",PLCategoryType.ContentsHandling},
				{"CPS",PLCategoryType.ContentsHandling},
				{"CUP",PLCategoryType.ContentsHandling},
				{"CWH",PLCategoryType.ContentsHandling},
				{"GUN",PLCategoryType.ContentsHandling},
				{"HDF",PLCategoryType.ContentsHandling},
				{"HLT",PLCategoryType.ContentsHandling},
				{"HOB",PLCategoryType.ContentsHandling},
				{"HSW",PLCategoryType.ContentsHandling},
				{"INF",PLCategoryType.ContentsHandling},
				{"JWL",PLCategoryType.ContentsHandling},
				{"KCW",PLCategoryType.ContentsHandling},
				{"LGP",PLCategoryType.ContentsHandling},
				{"LIN",PLCategoryType.ContentsHandling},
				{"LUG",PLCategoryType.ContentsHandling},
				{"MMM",PLCategoryType.ContentsHandling},
				{"MUS",PLCategoryType.ContentsHandling},
				{"OFS",PLCategoryType.ContentsHandling},
				{"PCB",PLCategoryType.ContentsHandling},
				{"PER",PLCategoryType.ContentsHandling},
				{"PET",PLCategoryType.ContentsHandling},
				{"SPG",PLCategoryType.ContentsHandling},
				{"TOL",PLCategoryType.ContentsHandling},
				{"TOY",PLCategoryType.ContentsHandling},

				{"CAP",PLCategoryType.Cleaning},
				{"CDC",PLCategoryType.Cleaning},
				{"CEL",PLCategoryType.Cleaning},
				{"CGN",PLCategoryType.Cleaning},
				{"CHF",PLCategoryType.Cleaning},
				{"CLN",PLCategoryType.Cleaning},

				{"CNC",PLCategoryType.Concrete},

				{"DMO",PLCategoryType.Demolition},

				{"DOR",PLCategoryType.DoorsWindows},
				{"GLS",PLCategoryType.DoorsWindows},
				{"WDA",PLCategoryType.DoorsWindows},
				{"WDP",PLCategoryType.DoorsWindows},
				{"WDR",PLCategoryType.DoorsWindows},
				{"WDS",PLCategoryType.DoorsWindows},
				{"WDT",PLCategoryType.DoorsWindows},
				{"WDV",PLCategoryType.DoorsWindows},
				{"WDW",PLCategoryType.DoorsWindows},

				{"EXC",PLCategoryType.EarthworkLandscape},
				{"LND",PLCategoryType.EarthworkLandscape},
				{"SBS",PLCategoryType.EarthworkLandscape},
				{"XWK",PLCategoryType.EarthworkLandscape},

				{"ELE",PLCategoryType.ElectricalLighting},
				{"ELC",PLCategoryType.ElectricalLighting},
				{"ELS",PLCategoryType.ElectricalLighting},
				{"LIT",PLCategoryType.ElectricalLighting},

				{"EQA",PLCategoryType.Equipment},
				{"EQC",PLCategoryType.Equipment},
				{"EQU",PLCategoryType.Equipment},
				{"CDM",PLCategoryType.Equipment},

				{"AWN",PLCategoryType.ExteriorAddons},
				{"POL",PLCategoryType.ExteriorAddons},
				{"XST",PLCategoryType.ExteriorAddons},
				{"XGS",PLCategoryType.ExteriorAddons},

				{"MAS",PLCategoryType.ExteriorFinishes},
				{"SDG",PLCategoryType.ExteriorFinishes},
				{"SFG",PLCategoryType.ExteriorFinishes},
				{"STU",PLCategoryType.ExteriorFinishes},
				{"CLD",PLCategoryType.ExteriorFinishes},
				{"REN",PLCategoryType.ExteriorFinishes},

				{"FEN",PLCategoryType.Fencing},

				{"CAB",PLCategoryType.FinishCarpentry},
				{"FNC",PLCategoryType.FinishCarpentry},
				{"PNL",PLCategoryType.FinishCarpentry},
				{"KBU",PLCategoryType.FinishCarpentry},

				{"FPL",PLCategoryType.Fire},
				{"FPS",PLCategoryType.Fire},
				{"PFP",PLCategoryType.Fire},

				{"FCC",PLCategoryType.FloorCovering},
				{"FCR",PLCategoryType.FloorCovering},
				{"FCS",PLCategoryType.FloorCovering},
				{"FCT",PLCategoryType.FloorCovering},
				{"FCV",PLCategoryType.FloorCovering},
				{"FCW",PLCategoryType.FloorCovering},
				{"FCE",PLCategoryType.FloorCovering},
				
				{"FNH",PLCategoryType.Hardware},
				{"MSD",PLCategoryType.Hardware},
				{"TBA",PLCategoryType.Hardware},
				{"IRM",PLCategoryType.Hardware},

				{"HVC",PLCategoryType.HVAC},
				{"MEC",PLCategoryType.HVAC},

				{"FRP",PLCategoryType.Insulation},
				{"INM",PLCategoryType.Insulation},
				{"INS",PLCategoryType.Insulation},
				{"MPR",PLCategoryType.Insulation},

				{"LAB",PLCategoryType.Labor},

				{"ACC",PLCategoryType.MobileHome},
				{"MSK",PLCategoryType.MobileHome},

				{"PNT",PLCategoryType.PaintWallpaper},
				{"WPR",PLCategoryType.PaintWallpaper},

				{"FEE",PLCategoryType.PermitsFees},

				{"PLM",PLCategoryType.Plumbing},
				{"DFS",PLCategoryType.Plumbing},

				{"PRM",PLCategoryType.PRM},

				{"HMR",PLCategoryType.Remediation},
				{"TCR",PLCategoryType.Remediation},
				{"WTR",PLCategoryType.Remediation},
				{"HZD",PLCategoryType.Remediation},
				{"DEW",PLCategoryType.Remediation},

				{"RFG",PLCategoryType.Roofing},

				{"FRM",PLCategoryType.RoughCarpentry},
				{"STR",PLCategoryType.RoughCarpentry},
				{"TMB",PLCategoryType.RoughCarpentry},
				{"JNF",PLCategoryType.RoughCarpentry},
				{"JNS",PLCategoryType.RoughCarpentry},

				{"MBL",PLCategoryType.TileMarble},
				{"TIL",PLCategoryType.TileMarble},

				{"ORI",PLCategoryType.Specialty},
				{"SPE",PLCategoryType.Specialty},

				{"STJ",PLCategoryType.Steel},
				{"STL",PLCategoryType.Steel},
				{"MTL",PLCategoryType.Steel},

				{"SCF",PLCategoryType.Temporary},
				{"TMP",PLCategoryType.Temporary},

				{"ACT",PLCategoryType.WallCeilingFinishes},
				{"DRY",PLCategoryType.WallCeilingFinishes},
				{"PLA",PLCategoryType.WallCeilingFinishes},

				{"USR",PLCategoryType.UserEnteredMISC},
				{"CAS",PLCategoryType.UserEnteredMISC},
				{"CRD",PLCategoryType.UserEnteredMISC},
				{"DOC",PLCategoryType.UserEnteredMISC},
				{"FEC",PLCategoryType.UserEnteredMISC},

				{"FRN",PLCategoryType.Furniture}
			};

		/// <summary>
		/// Type-to-description table. Each value is read from its RS member once, while the static
		/// fields are initialized, and the stored strings stay fixed after that. Keys must be
		/// unique for the same reason as in the code table. A type missing here gets an empty
		/// description.
		/// </summary>
		private static readonly Dictionary<PLCategoryType, string> _plCategoryTypeToDescription =
			new Dictionary<PLCategoryType, string>{
				{PLCategoryType.Appliances, RS.CATEGORY_APPLIANCE},
				{PLCategoryType.ContentsHandling,RS.CATEGORY_CONTENTS},
				{PLCategoryType.Cleaning,RS.CATEGORY_CLEANING},
				{PLCategoryType.Concrete,RS.CATEGORY_CONCRETE},
				{PLCategoryType.DoorsWindows,RS.CATEGORY_DOORS_WINDOWS},
				{PLCategoryType.Demolition,RS.CATEGORY_DEMOLITION},
				{PLCategoryType.EarthworkLandscape,RS.CATEGORY_LANDSCAPING},
				{PLCategoryType.ElectricalLighting,RS.CATEGORY_ELECTRICAL},
				{PLCategoryType.Equipment,RS.CATEGORY_EQUIPMENT},
				{PLCategoryType.ExteriorAddons,RS.CATEGORY_EXTERIOR_ADDONS},
				{PLCategoryType.ExteriorFinishes,RS.CATEGORY_EXTERIOR},
				{PLCategoryType.Fencing,RS.CATEGORY_FENCING},
				{PLCategoryType.FinishCarpentry,RS.CATEGORY_CABINETRY},
				{PLCategoryType.Fire,RS.CATEGORY_FIRE},
				{PLCategoryType.FloorCovering,RS.CATEGORY_FLOORING},
				{PLCategoryType.Hardware,RS.CATEGORY_HARDWARE},
				{PLCategoryType.HVAC,RS.CATEGORY_HVAC},
				{PLCategoryType.Insulation,RS.CATEGORY_INSULATION},
				{PLCategoryType.Labor,RS.CATEGORY_LABOR},
				{PLCategoryType.MobileHome,RS.CATEGORY_MOBILE_HOME},
				{PLCategoryType.PaintWallpaper,RS.CATEGORY_PAINT},
				{PLCategoryType.PermitsFees,RS.CATEGORY_PERMITS_FEES},
				{PLCategoryType.Plumbing,RS.CATEGORY_PLUMBING},
				{PLCategoryType.PRM,RS.CATEGORY_MISCELLANEOUS},
				{PLCategoryType.Remediation,RS.CATEGORY_REMEDIATION},
				{PLCategoryType.Roofing,RS.CATEGORY_ROOF},
				{PLCategoryType.RoughCarpentry,RS.CATEGORY_CARPENTRY},
				{PLCategoryType.Specialty,RS.CATEGORY_SPECIALTY},
				{PLCategoryType.Steel,RS.CATEGORY_STEEL},
				{PLCategoryType.Temporary,RS.CATEGORY_TEMPORARY},
				{PLCategoryType.TileMarble,RS.CATEGORY_TILE_MARBLE},
				{PLCategoryType.UserEnteredMISC,RS.CATEGORY_MISCELLANEOUS},
				{PLCategoryType.WallCeilingFinishes,RS.CATEGORY_DRYWALL},
			    {PLCategoryType.Furniture, RS.CATEGORY_FURNITURE}
			};
	}
}
