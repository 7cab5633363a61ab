/*
 * Maps three-letter price list category codes to PLCategoryType groups, and maps each group to a
 * description string from RS. Both maps are static dictionaries built when the type is first used,
 * and the methods only read them. GetPLCategoryTypeFromCategoryCode turns a code into a group and
 * falls back to UserEnteredMISC for unknown codes. GetCategoryDescriptionFromPLCategoryType then
 * turns the group into text, so the two calls chain from code to display text.
 * IsCategoryCodeCleanType builds on the code lookup, and GetCategoryCodesFromPLCategoryType runs
 * the first map backwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Res;

namespace Shared.Data
{
    public static class PLCategoryTypeHelper
    {
        /// <summary>
        /// Keys use the default string comparer, which is ordinal and case-sensitive, so "FCT"
        /// gives FloorCovering while "fct" is not found. Each code may appear only once: the
        /// collection initializer calls Add, and a repeated key throws during type initialization,
        /// after which every member of the class fails. Many codes may share one type. The comment
        /// headings group the entries but have no effect on lookup. Unknown codes need no entry
        /// here because the lookup method supplies the UserEnteredMISC fallback.
        /// </summary>
        private static readonly Dictionary<string, PLCategoryType> _categoryCodeToPLCategoryType = new Dictionary<string, PLCategoryType>
        {
            //  Appliances
                {"APM", PLCategoryType.Appliances },
                {"APP", PLCategoryType.Appliances },
                {"APS", PLCategoryType.Appliances },

            //  Contents handling
                {"AMA", PLCategoryType.ContentsHandling }, {"ANT", PLCategoryType.ContentsHandling }, {"ARC", PLCategoryType.ContentsHandling },
                {"ART", PLCategoryType.ContentsHandling }, {"BGE", PLCategoryType.ContentsHandling }, {"BMP", PLCategoryType.ContentsHandling },
                {"CCE", PLCategoryType.ContentsHandling }, {"CLH", PLCategoryType.ContentsHandling }, {"CLM", PLCategoryType.ContentsHandling },
                {"CMP", PLCategoryType.ContentsHandling }, {"CON", PLCategoryType.ContentsHandling }, {"CPS", PLCategoryType.ContentsHandling },
                {"CUP", PLCategoryType.ContentsHandling }, {"CWH", PLCategoryType.ContentsHandling }, {"GUN", PLCategoryType.ContentsHandling },
                {"HDF", PLCategoryType.ContentsHandling }, {"HLT", PLCategoryType.ContentsHandling }, {"HOB", PLCategoryType.ContentsHandling },
                {"HSW", PLCategoryType.ContentsHandling }, {"INF", PLCategoryType.ContentsHandling }, {"JWL", PLCategoryType.ContentsHandling },
                {"KCW", PLCategoryType.ContentsHandling }, {"LGP", PLCategoryType.ContentsHandling }, {"LIN", PLCategoryType.ContentsHandling },
                {"LUG", PLCategoryType.ContentsHandling }, {"MMM", PLCategoryType.ContentsHandling }, {"MUS", PLCategoryType.ContentsHandling },
                {"OFS", PLCategoryType.ContentsHandling }, {"PCB", PLCategoryType.ContentsHandling }, {"PER", PLCategoryType.ContentsHandling },
                {"PET", PLCategoryType.ContentsHandling }, {"SPG", PLCategoryType.ContentsHandling }, {"TOL", PLCategoryType.ContentsHandling },
                {"TOY", PLCategoryType.ContentsHandling },

            //  Cleaning
                {"CAP", PLCategoryType.Cleaning }, {"CDC", PLCategoryType.Cleaning }, {"CEL", PLCategoryType.Cleaning },
                {"CGN", PLCategoryType.Cleaning }, {"CHF", PLCategoryType.Cleaning }, {"CLN", PLCategoryType.Cleaning },

            //  Concrete
                {"CNC", PLCategoryType.Concrete },

            //  Demolition
                {"DMO", PLCategoryType.Demolition },

            // Doors and Windows
                {"DOR", PLCategoryType.DoorsWindows }, {"GLS", PLCategoryType.DoorsWindows }, {"WDA", PLCategoryType.DoorsWindows },
                {"WDP", PLCategoryType.DoorsWindows }, {"WDR", PLCategoryType.DoorsWindows }, {"WDS", PLCategoryType.DoorsWindows },
                {"WDT", PLCategoryType.DoorsWindows }, {"WDV", PLCategoryType.DoorsWindows }, {"WDW", PLCategoryType.DoorsWindows },

            //  Earthwork and Landsacpe
                {"EXC",PLCategoryType.EarthworkLandscape }, {"LND",PLCategoryType.EarthworkLandscape }, {"SBS",PLCategoryType.EarthworkLandscape }, {"XWK",PLCategoryType.EarthworkLandscape },

            //  Electrical and Lighting
                {"ELE",PLCategoryType.ElectricalLighting }, {"ELC",PLCategoryType.ElectricalLighting }, {"ELS",PLCategoryType.ElectricalLighting }, {"LIT", PLCategoryType.ElectricalLighting },

            //  Equipment
                {"EQA",PLCategoryType.Equipment }, {"EQC",PLCategoryType.Equipment }, {"EQU",PLCategoryType.Equipment }, {"CDM",PLCategoryType.Equipment },

            //  Exterior Addons
                {"AWN", PLCategoryType.ExteriorAddons }, {"POL", PLCategoryType.ExteriorAddons }, {"XST", PLCategoryType.ExteriorAddons }, {"XGS", PLCategoryType.ExteriorAddons },

            //  Exterior Finishes
                {"MAS",PLCategoryType.ExteriorFinishes }, {"SDG",PLCategoryType.ExteriorFinishes }, {"SFG",PLCategoryType.ExteriorFinishes },
                {"STU",PLCategoryType.ExteriorFinishes }, {"CLD",PLCategoryType.ExteriorFinishes }, {"REN",PLCategoryType.ExteriorFinishes },

            //  Fencing
                {"FEN",PLCategoryType.Fencing },

            //  Finish CARPENTRY
                {"CAB",PLCategoryType.FinishCarpentry }, {"FNC",PLCategoryType.FinishCarpentry }, {"PNL",PLCategoryType.FinishCarpentry }, {"KBU",PLCategoryType.FinishCarpentry },

            //  Fire
                {"FPL",PLCategoryType.Fire }, {"FPS",PLCategoryType.Fire }, {"PFP",PLCategoryType.Fire },

            //  Floor Covering
                {"FCC",PLCategoryType.FloorCovering }, {"FCR",PLCategoryType.FloorCovering }, {"FCS",PLCategoryType.FloorCovering },
                {"FCT",PLCategoryType.FloorCovering }, {"FCV",PLCategoryType.FloorCovering }, {"FCW",PLCategoryType.FloorCovering },
                {"FCE",PLCategoryType.FloorCovering },

            //  Hardware
                {"FNH",PLCategoryType.Hardware },{"MSD",PLCategoryType.Hardware }, {"TBA",PLCategoryType.Hardware }, {"IRM",PLCategoryType.Hardware },

            //  HVAC
                {"HVC",PLCategoryType.HVAC }, {"MEC",PLCategoryType.HVAC },

            //  Insulation
                {"FRP",PLCategoryType.Insulation }, {"INM",PLCategoryType.Insulation }, {"INS",PLCategoryType.Insulation }, {"MPR",PLCategoryType.Insulation },

            //  Labor
                {"LAB",PLCategoryType.Labor },

            //  Mobile Home
                {"ACC",PLCategoryType.MobileHome }, {"MSK", PLCategoryType.MobileHome },

            //  Pait and Wallpaper
                {"PNT",PLCategoryType.PaintWallpaper }, {"WPR",PLCategoryType.PaintWallpaper },

            //  Permits and Fees
                {"FEE",PLCategoryType.PermitsFees },

            //  Plumbing
                {"PLM",PLCategoryType.Plumbing }, {"DFS",PLCategoryType.Plumbing },

            //  PRM
                {"PRM",PLCategoryType.PRM },

            //  Remediation
                {"HMR",PLCategoryType.Remediation }, {"TCR",PLCategoryType.Remediation }, {"WTR",PLCategoryType.Remediation }, {"HZD",PLCategoryType.Remediation }, {"DEW",PLCategoryType.Remediation },

            //  Roofing
                {"RFG",PLCategoryType.Roofing },

            //  Rough Carpentry
                {"FRM",PLCategoryType.RoughCarpentry }, {"STR",PLCategoryType.RoughCarpentry }, {"TMB",PLCategoryType.RoughCarpentry }, {"JNF",PLCategoryType.RoughCarpentry }, {"JNS",PLCategoryType.RoughCarpentry },

            //  Tile and Marble
                {"MBL",PLCategoryType.TileMarble }, {"TIL",PLCategoryType.TileMarble },

            //  Specialty
                {"ORI",PLCategoryType.Specialty }, {"SPE",PLCategoryType.Specialty },

            //  Steel
                {"STJ",PLCategoryType.Steel },{"STL",PLCategoryType.Steel },{"MTL",PLCategoryType.Steel },

            //  Temporary
                {"SCF",PLCategoryType.Temporary },{"TMP",PLCategoryType.Temporary },

            //  Wall and ceiling finishes
                {"ACT",PLCategoryType.WallCeilingFinishes
                }, {"DRY",PLCategoryType.WallCeilingFinishes },
                {"PLA",PLCategoryType.WallCeilingFinishes },

            //  User Entered MISC
                {"USR",PLCategoryType.UserEnteredMISC}, {"CAS",PLCategoryType.UserEnteredMISC},    //Case is USR as of 2017.0
                {"CRD",PLCategoryType.UserEnteredMISC},    //Card is USR as of 2017.0
                {"DOC",PLCategoryType.UserEnteredMISC},    //Document is USR as of 2017.0
                {"FEC",PLCategoryType.UserEnteredMISC},    //Finance Charge is USR as of 2017.0

                {"FRN",PLCategoryType.Furniture},            
        };

        /// <summary>
        /// Holds one entry for each type that appears in the code map, so every result of
        /// GetPLCategoryTypeFromCategoryCode has a description, the fallback included. PRM and
        /// UserEnteredMISC share RS.CATEGORY_MISCELLANEOUS, so the description alone cannot tell
        /// them apart. An enum value with no entry here yields an empty string from the description
        /// lookup.
        /// </summary>
        private static readonly Dictionary<PLCategoryType, string> _plCategoryTypeToDescription = new Dictionary <PLCategoryType, string>
        {
            { PLCategoryType.Appliances, RS.CATEGORY_APPLIANCE },
            { PLCategoryType.ContentsHandling, RS.CATEGORY_CONTENTS },
            { PLCategoryType.Cleaning, RS.CATEGORY_CLEANING },
            { PLCategoryType.Concrete, RS.CATEGORY_CONCRETE },
            { PLCategoryType.DoorsWindows, RS.CATEGORY_DOORS_WINDOWS },
            { PLCategoryType.Demolition, RS.CATEGORY_DEMOLITION },
            { PLCategoryType.EarthworkLandscape, RS.CATEGORY_LANDSCAPING },
            { PLCategoryType.ElectricalLighting, RS.CATEGORY_ELECTRICAL },
            { PLCategoryType.Equipment, RS.CATEGORY_EQUIPMENT },
            { PLCategoryType.ExteriorAddons, RS.CATEGORY_EXTERIOR_ADDONS },
            { PLCategoryType.ExteriorFinishes, RS.CATEGORY_EXTERIOR },
            { PLCategoryType.Fencing, RS.CATEGORY_FENCING },
            { PLCategoryType.FinishCarpentry, RS.CATEGORY_CABINETRY },
            { PLCategoryType.Fire, RS.CATEGORY_FIRE },
            { PLCategoryType.FloorCovering, RS.CATEGORY_FLOORING },
            { PLCategoryType.Hardware, RS.CATEGORY_HARDWARE },
            { PLCategoryType.HVAC, RS.CATEGORY_HVAC },
            { PLCategoryType.Insulation, RS.CATEGORY_INSULATION },
            { PLCategoryType.Labor, RS.CATEGORY_LABOR },
            { PLCategoryType.MobileHome, RS.CATEGORY_MOBILE_HOME },
            { PLCategoryType.PaintWallpaper, RS.CATEGORY_PAINT },
            { PLCategoryType.PermitsFees, RS.CATEGORY_PERMITS_FEES },
            { PLCategoryType.Plumbing, RS.CATEGORY_PLUMBING },
            { PLCategoryType.PRM, RS.CATEGORY_MISCELLANEOUS },
            { PLCategoryType.Remediation, RS.CATEGORY_REMEDIATION },
            { PLCategoryType.Roofing, RS.CATEGORY_ROOF },
            { PLCategoryType.RoughCarpentry, RS.CATEGORY_CARPENTRY },
            { PLCategoryType.Specialty, RS.CATEGORY_SPECIALTY },
            { PLCategoryType.Steel, RS.CATEGORY_STEEL },
            { PLCategoryType.Temporary, RS.CATEGORY_TEMPORARY },
            { PLCategoryType.TileMarble, RS.CATEGORY_TILE_MARBLE },
            { PLCategoryType.UserEnteredMISC, RS.CATEGORY_MISCELLANEOUS },
            { PLCategoryType.WallCeilingFinishes, RS.CATEGORY_DRYWALL },
            { PLCategoryType.Furniture, RS.CATEGORY_FURNITURE },
        };

        /// <summary>Get the the PLCategoryType for based on the pricelist item's category code.
        /// </summary>
        /// <returns>The PL category type.</returns>
        /// <param name="categoryCode">Category code.</param>
        public static PLCategoryType GetPLCategoryTypeFromCategoryCode(string categoryCode)
        {
            PLCategoryType pLCategoryType;
            // TryGetValue does a single hash lookup. On a miss it leaves the default enum value in
            // pLCategoryType, and that value is not returned. A null code throws
            // ArgumentNullException from the dictionary instead of reaching the fallback.
            if (_categoryCodeToPLCategoryType.TryGetValue(categoryCode, out pLCategoryType))
            {
                return pLCategoryType;
            }

            // Unlisted codes, lowercase forms of listed codes among them, are treated as
            // user-entered items; for example "XYZ" returns UserEnteredMISC.
            return PLCategoryType.UserEnteredMISC;
        }

        /// <summary>
        /// <para>A list of category codes that are cleaning type codes.</para>
        /// <para>Used for CRUDS rate up calculation.</para>
        /// </summary>
        public static bool IsCategoryCodeCleanType(string categoryCode)
        {
            // Cleaning codes are recognized through the code map, so a code added under Cleaning
            // there counts here too. For example, "CAP" maps to Cleaning and returns true at once.
            if (GetPLCategoryTypeFromCategoryCode(categoryCode) == PLCategoryType.Cleaning)
            {
                return true;
            }

            // CUP and CLM map to ContentsHandling rather than Cleaning, yet still count as clean
            // type; they are checked here by exact, case-sensitive match. Tracing "CUP": the
            // lookup gives ContentsHandling, the first test fails, and Equals("CUP") returns true.
            // "XYZ" falls back to UserEnteredMISC, matches neither literal and returns false. A
            // null code never gets here because the lookup above throws first.
            return categoryCode.Equals("CUP") || categoryCode.Equals("CLM");
        }

        /// <summary>Get a list of category codes bases on the PLCategoryType.
        /// </summary>
        /// <returns>The category codes from PL category type.</returns>
        /// <param name="pLCategoryType">PLC ategory type.</param>
        public static List<string> GetCategoryCodesFromPLCategoryType(PLCategoryType pLCategoryType)
        {
            // Scans every entry of the code map on each call and builds a new list, so the caller
            // may change the result freely. A type with no codes yields an empty list, not null.
            // For UserEnteredMISC this returns only the five listed codes (USR, CAS, CRD, DOC,
            // FEC). It does not return the unknown codes that the forward lookup also sends to
            // that type, so the forward and reverse lookups do not mirror each other for that
            // group.
            var categoryCodes = _categoryCodeToPLCategoryType.Where(kvp => kvp.Value == pLCategoryType).Select(kvp => kvp.Key).ToList();
            return categoryCodes;
        }

        /// <summary>Get the category description based on the PLCategoryType.
        /// </summary>
        /// <returns>The category description, or an empty string if none is known.</returns>
        /// <param name="pLCategoryType">PLC ategory type.</param>
        public static string GetCategoryDescriptionFromPLCategoryType(PLCategoryType pLCategoryType)
        {
            string description;
            // Every type produced by the code lookup has an entry here, so a miss means the value
            // did not come from that lookup.
            if (_plCategoryTypeToDescription.TryGetValue(pLCategoryType, out description))
            {
                return description;
            }

            // The result is empty rather than null, so it can be shown or concatenated without a
            // null check.
            return string.Empty;
        }
    }
}
