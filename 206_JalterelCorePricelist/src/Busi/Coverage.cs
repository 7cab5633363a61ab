/*
 * Translates between coverage enum values and their localized display texts from RS, and reports
 * which features each base coverage type allows. Each description getter has a matching
 * FromDescription method for the way back, with exact text comparison, so only the same RS strings
 * map back. Unknown inputs fall back to defaults instead of failing: Structural for base types and
 * None for additional types.
 */
using System;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// Class that handles coverage methods that are independent of an estimate.
    /// 
    /// NOTE: For methods dependent on an estimate, use the estimate object's
    /// methods instead
    /// </summary>
    public class Coverage
    {
        /// <summary>
        /// Returns a friendly description for a given coverage base type.
        /// Note that this function doesn't work for place holder types.
        /// </summary>
        public static String GetDescriptionFromType(CovBaseType type)
        {
            switch(type)
            {
                case CovBaseType.Structural:
                    return RS.COV_BASE_STRUCTURAL;
                case CovBaseType.Contents:
                    return RS.COV_BASE_CONTENTS;
                case CovBaseType.OtherStructures:
                    return RS.COV_BASE_OTHER_STRUCTURES;
                // GetTypeFromDescription never returns PlaceHolder, so this value does not survive
                // a round trip.
                case CovBaseType.PlaceHolder:
                    return string.Empty;
                // Any unlisted enum value is shown with the Structural text.
                default:
                    return RS.COV_BASE_STRUCTURAL;
            }
        }

        /// <summary>
        /// Returns a friendly description for a given additional coverage type.
        /// </summary>
        public static String GetDescriptionFromType(AdditionalCovType type)
        {
            switch(type)
            {
                case AdditionalCovType.CodeUpgrade:
                    return RS.ADDL_COV_CODE_UPGRADE;
                case AdditionalCovType.GreenUpgrade:
                    return RS.ADDL_COV_GREEN_UPGRADE;
                case AdditionalCovType.Upgrade:
                    return RS.ADDL_COV_UPGRADE;
                case AdditionalCovType.Additional:
                    return RS.ADDL_COV_ADDITIONAL;
                case AdditionalCovType.None:
                    return RS.NONE;
                // None and any unlisted value share the None text, which
                // GetAddlCovTypeFromDescription maps back to None.
                default:
                    return RS.NONE;
            }
        }

        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive, in a fixed order. Text
        /// that matches none of the five RS strings, null included, gives None, so an unknown
        /// description cannot be told apart from a real None.
        /// </summary>
        public static AdditionalCovType GetAddlCovTypeFromDescription(string dispDesc)
        {
            if (dispDesc == RS.NONE)
            {
                return AdditionalCovType.None;
            }
            if (dispDesc == RS.ADDL_COV_CODE_UPGRADE)
            {
                return AdditionalCovType.CodeUpgrade;
            }
            if (dispDesc == RS.ADDL_COV_GREEN_UPGRADE)
            {
                return AdditionalCovType.GreenUpgrade;
            }
            if (dispDesc == RS.ADDL_COV_UPGRADE)
            {
                return AdditionalCovType.Upgrade;
            }
            if (dispDesc == RS.ADDL_COV_ADDITIONAL)
            {
                return AdditionalCovType.Additional;
            }
            return AdditionalCovType.None;
        }

        public static CovBaseType GetTypeFromDescription(string dispDesc)
        {
            if (dispDesc == RS.COV_BASE_STRUCTURAL)
            {
                return CovBaseType.Structural;
            }
            if (dispDesc == RS.COV_BASE_CONTENTS)
            {
                return CovBaseType.Contents;
            }
            // Anything that matches none of the three base texts, including null, falls back to
            // Structural.
            return dispDesc == RS.COV_BASE_OTHER_STRUCTURES ? CovBaseType.OtherStructures : CovBaseType.Structural;
        }

        /// <summary>
        /// Only the three real base types allow sublimits; PlaceHolder and any unlisted value
        /// return false.
        /// </summary>
        public static bool SublimitsSupportedForCoverageType(CovBaseType covType)
        {
            switch(covType)
            {
                case CovBaseType.Structural:
                    return true;
                case CovBaseType.Contents:
                    return true;
                case CovBaseType.OtherStructures:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Contents is the one type that excludes additional coverages; PlaceHolder and unlisted
        /// values return true, unlike the sublimit check above.
        /// </summary>
        public static bool AdditionalCoveragesSupportedForCoverageType(CovBaseType covType)
        {
            switch(covType)
            {
                case CovBaseType.Contents:
                    return false;
                default:
                    return true;
            }
        }
    }
}
