/*
 * Translates cost division types between several forms: the DivTypeEnum value, a one-letter code
 * (L, H, M, E), a three-letter name (RLB, HLB, MAT, EQU), and label filters. It also maps palette
 * item types and default categories for component items. Input that matches no case gives Unknown,
 * an empty string, UNK or a catch-all filter, depending on the method.
 */
using Core.Data.Res;
using Core.Sys;
using System;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DivType
    {
        public const String LaborCode = "L";
        public const String HomeownerLaborCode = "H";
        public const String MaterialCode = "M";
        public const String EquipmentCode = "E";
        public const String MAT_NON_CONT_SUPPLY_CODE = "N";
        public const String MAT_CONT_SUPPLY_CODE = "C";

        /// <summary>
        /// The three-letter names are private, so callers reach them only through GetDivString and
        /// the string overloads.
        /// </summary>
        const String LABOR_STRING = "RLB";
        const String MATERIAL_STRING = "MAT";
        const String EQUIPMENT_STRING = "EQU";
        const String HOME_LABOR_STRING = "HLB";
        const String UNKNOWN_STRING = "UNK";

        public static DivTypeEnum GetDivTypeEnum([NotNull] String type)
        {
            // Treats the input as a one-letter code.
            return GetDivTypeEnum(type, true);
        }

        public static DivTypeEnum GetDivTypeEnum([NotNull] String type, Boolean code)
        {
            if (code)
            {
                // Only the first character is examined, so "Lxyz" also gives Labor. An empty
                // string throws IndexOutOfRangeException, because type[0] is read before any
                // length check.
                switch (type[0])  // type should be single character if code == true
                {
                    case 'L':
                        return DivTypeEnum.Labor;
                    case 'H':
                        return DivTypeEnum.HomeownerLabor;
                    case 'M':
                        return DivTypeEnum.Material;
                    case 'E':
                        return DivTypeEnum.Equipment;

                }
            }
            else
            {
                // Full names must match exactly, including case, so "rlb" or "LAB" gives Unknown.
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
                }
            }

            return DivTypeEnum.Unknown;
        }

        /// <summary>
        /// Unknown and any other unlisted value give an empty string.
        /// </summary>
        public static String GetDivTypeCode(DivTypeEnum div)
        {
            switch (div)
            {
                case DivTypeEnum.Labor:
                    return DivType.LaborCode;
                case DivTypeEnum.HomeownerLabor:
                    return DivType.HomeownerLaborCode;
                case DivTypeEnum.Material:
                    return DivType.MaterialCode;
                case DivTypeEnum.Equipment:
                    return DivType.EquipmentCode;
            }

            return String.Empty;
        }

        /// <summary>
        /// Takes a three-letter name rather than an enum and returns its one-letter code. For
        /// example, "HLB" gives "H".
        /// </summary>
        public static String GetDivTypeCode(String div)
        {
            switch (div)
            {
                case LABOR_STRING:
                    return DivType.LaborCode;
                case HOME_LABOR_STRING:
                    return DivType.HomeownerLaborCode;
                case MATERIAL_STRING:
                    return DivType.MaterialCode;
                case EQUIPMENT_STRING:
                    return DivType.EquipmentCode;
            }

            return String.Empty;
        }

        /// <summary>
        /// Palette items have no homeowner-labor type, so this overload can return only L, M, E or
        /// an empty string.
        /// </summary>
        public static String GetDivTypeCode(PaletteItemDoc.ItemTypeEnum type)
        {
            switch (type)
            {
                case PaletteItemDoc.ItemTypeEnum.LaborComp:
                    return DivType.LaborCode;
                case PaletteItemDoc.ItemTypeEnum.MaterialComp:
                    return DivType.MaterialCode;
                case PaletteItemDoc.ItemTypeEnum.EquipmentComp:
                    return DivType.EquipmentCode;
            }
            return String.Empty;
        }

        /// <summary>
        /// Label filters likewise have no homeowner entry. Any other filter, such as Others or All,
        /// gives an empty string.
        /// </summary>
        public static String GetDivTypeCode(LabelFilters filter)
        {
            switch (filter)
            {
                case LabelFilters.Labor:
                    return DivType.LaborCode;
                case LabelFilters.Materials:
                    return DivType.MaterialCode;
                case LabelFilters.Equipment:
                    return DivType.EquipmentCode;
            }
            return String.Empty;
        }

        public static LabelFilters GetFilterFromDivTypeCode(String div, String cat)
        {
            // The category counts only when the code isn't L, M or E. For example, code H with
            // category FEE gives Others, H with another category gives All, and L gives Labor
            // whatever the category.
            switch (div ?? String.Empty)
            {
                case LaborCode:
                    return LabelFilters.Labor;
                case MaterialCode:
                    return LabelFilters.Materials;
                case EquipmentCode:
                    return LabelFilters.Equipment;
                default:
                    if (cat == "FEE")
                        return LabelFilters.Others;
                    break;
            }
            return LabelFilters.All;
        }

        /// <summary>
        /// Unmatched or null codes give UNK rather than an empty string, unlike the GetDivTypeCode
        /// overloads.
        /// </summary>
        public static String GetDivString(String div)
        {

            switch (div)
            {
                case DivType.LaborCode:
                    return DivType.LABOR_STRING;
                case DivType.MaterialCode:
                    return DivType.MATERIAL_STRING;
                case DivType.EquipmentCode:
                    return DivType.EQUIPMENT_STRING;
                case DivType.HomeownerLaborCode:
                    return DivType.HOME_LABOR_STRING;
            }
            return DivType.UNKNOWN_STRING;
        }

        public static String GetDivString(DivTypeEnum div)
        {

            switch (div)
            {
                case DivTypeEnum.Labor:
                    return DivType.LABOR_STRING;
                case DivTypeEnum.Material:
                    return DivType.MATERIAL_STRING;
                case DivTypeEnum.Equipment:
                    return DivType.EQUIPMENT_STRING;
                case DivTypeEnum.HomeownerLabor:
                    return DivType.HOME_LABOR_STRING;
            }
            return DivType.UNKNOWN_STRING;
        }

        /// <summary>
        /// Labor maps to LAB here, not to RLB as in GetDivString. Homeowner labor and unmatched
        /// codes give an empty string.
        /// </summary>
        public static String GetDefCatForCmpItems(String divCode)
        {
            switch (divCode)
            {
                case DivType.MaterialCode:
                    return MATERIAL_STRING;
                case DivType.LaborCode:
                    return "LAB";
                case DivType.EquipmentCode:
                    return EQUIPMENT_STRING;
            }
            return String.Empty;
        }
    }
}
