/*
 * Converts between definition-type enum values and their localized description strings. It also
 * supplies the list of descriptions to offer, which is shorter when permanent templates can't be
 * modified.
 */
using System;
using RS = Core.Data.Res.RS;

namespace Core.Data
{
    public class DefinitionType
    {
        public static string EnumToDesc(DefinitionTypeEnum defType)
        {
            // Any value with no case here falls to the default and yields an empty string.
            switch (defType)
            {
                case DefinitionTypeEnum.None:
                    return RS.DEF_TYPE_DESC_NONE;
                case DefinitionTypeEnum.Estimate:
                    return RS.DEF_TYPE_DESC_ESTIMATE;
                case DefinitionTypeEnum.Valuation:
                    return RS.DEF_TYPE_DESC_VALUATION;
                case DefinitionTypeEnum.PriceList:
                    return RS.DEF_TYPE_DESC_PL;
                case DefinitionTypeEnum.Sketch:
                    return RS.DEF_TYPE_DESC_SKETCH;
                case DefinitionTypeEnum.WorkOrder:
                    return RS.DEF_TYPE_DESC_WO;
                case DefinitionTypeEnum.Image:
                    return RS.DEF_TYPE_DESC_IMAGE;
                case DefinitionTypeEnum.BidComparison:
                    return RS.DEF_TYPE_DESC_BID_COMP;
                case DefinitionTypeEnum.MergedEstimateClaimManager:
                    return RS.DEF_TYPE_DESC_EST_CM;
                default:
                    return "";
            }
        }
        /// <summary>
        /// Matches by plain string equality against the same resource strings that EnumToDesc
        /// returns, so a description produced there maps back to its value as long as the resource
        /// strings differ. Null, empty or unmatched text gives None, and so does the None
        /// description itself.
        /// </summary>
        public static DefinitionTypeEnum DescToEnum(String defTypeDesc)
        {
            if (defTypeDesc == RS.DEF_TYPE_DESC_ESTIMATE)
                return DefinitionTypeEnum.Estimate;
            if (defTypeDesc == RS.DEF_TYPE_DESC_VALUATION)
                return DefinitionTypeEnum.Valuation;
            if (defTypeDesc == RS.DEF_TYPE_DESC_PL)
                return DefinitionTypeEnum.PriceList;
            if (defTypeDesc == RS.DEF_TYPE_DESC_SKETCH)
                return DefinitionTypeEnum.Sketch;
            if (defTypeDesc == RS.DEF_TYPE_DESC_WO)
                return DefinitionTypeEnum.WorkOrder;
            if (defTypeDesc == RS.DEF_TYPE_DESC_IMAGE)
                return DefinitionTypeEnum.Image;
            if (defTypeDesc == RS.DEF_TYPE_DESC_BID_COMP)
                return DefinitionTypeEnum.BidComparison;
            if (defTypeDesc == RS.DEF_TYPE_DESC_EST_CM)
                return DefinitionTypeEnum.MergedEstimateClaimManager;
            return DefinitionTypeEnum.None;
        }

        public static Object[] GetDefinitionTypes(bool canModifyPermantTemplates)
        {
            // The full list has nine descriptions. The short list keeps the first six in the same
            // order and leaves out Image, bid comparison and the merged estimate type.
            if (canModifyPermantTemplates)
            {
                // Return the comprehensive list of types
                Object[] defTypeDescs = new Object[] {
					RS.DEF_TYPE_DESC_NONE,
					RS.DEF_TYPE_DESC_ESTIMATE,
					RS.DEF_TYPE_DESC_VALUATION,
					RS.DEF_TYPE_DESC_PL,
					RS.DEF_TYPE_DESC_SKETCH,
					RS.DEF_TYPE_DESC_WO,
					RS.DEF_TYPE_DESC_IMAGE,
					RS.DEF_TYPE_DESC_BID_COMP,
                    RS.DEF_TYPE_DESC_EST_CM
				};
                // A new array is built on each call, so a caller may change it without affecting
                // later calls.
                return defTypeDescs;
            }
            else
            {
                // Return only printable types
                Object[] defTypeDescs = new Object[] {
					RS.DEF_TYPE_DESC_NONE,
					RS.DEF_TYPE_DESC_ESTIMATE,
					RS.DEF_TYPE_DESC_VALUATION,
					RS.DEF_TYPE_DESC_PL,
					RS.DEF_TYPE_DESC_SKETCH,
					RS.DEF_TYPE_DESC_WO
				};
                return defTypeDescs;
            }
        }
    }
}
