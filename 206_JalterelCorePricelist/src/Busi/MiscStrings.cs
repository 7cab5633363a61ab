/*
 * Gathers display strings and fixed names used across the price list: localized terms read from
 * RS, untranslated constants, default graphic names and a depreciation formatter. The
 * resource-backed members are properties, so each read returns the current RS value, while the
 * constants are fixed at compile time.
 */
using System;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// Miscellaneous Public Strings
    /// </summary>
    public class MiscStrings
    {
        public const char XACTNET_ADDR_DELIMITER = ' ';

        public static string MULTString
        {
            get { return RS.MULT; }    
        }
        /// <summary>
        /// Chooses the format from deprecType: Percent and CustomSchedule give a rounded whole
        /// percent, Amount gives currency in the current culture, and every other type gives the
        /// age in years followed by the condition.
        /// </summary>
        public static string GetDepreciationString(double depreciation, double age,
            DeprecType deprecType, DeprecCondition condition)
        {
            if(deprecType == DeprecType.Percent || deprecType == DeprecType.CustomSchedule)
            {
                // The current culture's percent symbol is appended to the format, so 12.6 becomes
                // 13 followed by that symbol; F0 rounds rather than truncates.
                return string.Format("{0:F0}" + NumberFormats.NumFmt.PercentSymbol, depreciation);
            }
            else if(deprecType == DeprecType.Amount)
            {
                // C uses the current culture, so 1234.5 reads as $1,234.50 under en-US.
                return string.Format("{0:C}", depreciation);
            }
            else
            {
                // Age is rounded the same way. The condition is written with ToString, which gives
                // the enum member name, not the localized text from
                // DeprecConditionMethods.GetName.
                return string.Format("{0:F0}", age) + " " + RS.YEARS_PLURAL + " " + condition.ToString();
            }
        }


        public static string TermSptLaborHomeowner
        {
            get { return RS.LBR_HOMEOWNER; }
        }

        public static string TermSptLaborContractor
        {
            get { return RS.LBR_CONT; }
        }

        public static string TermSptMaterials
        {
            get { return RS.MATERIALS; }
        }

        public static string TermSptEquipment
        {
            get { return RS.EQUIPMENT; }
        }

        public static string TermCmpListTaxable
        {
            get { return RS.TAXABLE; }
        }

        public static string TermCmpListExempt
        {
            get { return RS.EXEMPT; }
        }

        public const string USER_DEFINED_ITEMS_NOT_TRANSLATED = "USER DEFINED ITEMS";
        public const string USR_NOT_TRANSLATED = "USR";
        /// <summary>
        /// Returns the untranslated constant instead of an RS text, so the category description
        /// stays the same in every culture.
        /// </summary>
        public static string MILCategoryDesc
        {
            get
            {
                // Not Translated
                return USER_DEFINED_ITEMS_NOT_TRANSLATED;
            }
        }
        public const string PLDefaultGraphicName = "XNOG";
        public const string PLDefaultGraphicNameForRemodelers = "XNOGRM1";
        /// <summary>
        /// Remodelers gets its own default graphic; every other product gets the general one.
        /// </summary>
        public static string GetPLDefaultItemGraphic(BuildProductEnum product)
        {
            return product == BuildProductEnum.Remodelers
                ? PLDefaultGraphicNameForRemodelers : PLDefaultGraphicName;
        }

        /// <summary>
        /// Recognizes either default name whatever the product, ignoring case under current-culture
        /// rules; a null name compares unequal to both and gives false.
        /// </summary>
        public static bool IsPLDefaultItemGraphic(string grName)
        {
            return string.Compare(grName, PLDefaultGraphicName, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                string.Compare(grName, PLDefaultGraphicNameForRemodelers, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        public const string MILDefaultGraphicName = "XCONT";

        public static string GetSampleTypeDesc(LANNERAItemSampleType sampleType)
        {
            // An unnamed sample type gives an empty string. Underlayment reads a resource string
            // without the LANNERA prefix.
            switch (sampleType)
            {
                case LANNERAItemSampleType.Carpet:
                    return RS.LANNERA_TYPE_CARPET;
                case LANNERAItemSampleType.CarpetPad:
                    return RS.LANNERA_TYPE_CARPET_PAD;
                case LANNERAItemSampleType.Tile:
                    return RS.LANNERA_TYPE_TILE;
                case LANNERAItemSampleType.Laminate:
                    return RS.LANNERA_TYPE_LAMINATE;
                case LANNERAItemSampleType.Siding:
                    return RS.LANNERA_TYPE_SIDING;
                case LANNERAItemSampleType.Underlayment:
                    return RS.UNDERLAYMENT;
                case LANNERAItemSampleType.Vinyl:
                    return RS.LANNERA_TYPE_VINYL;
                case LANNERAItemSampleType.Wood:
                    return RS.LANNERA_TYPE_WOOD;
                default:
                    return string.Empty;
            }
        }

        // Default State for New Region
        public const string NewRegionTempName = "NEW_REGION_TEMP_NAME";
    }
}
