/*
 * Converts DeprecCondition values to their localized display names from RS and back again. Average
 * is the fallback in both directions: GetName gives its text for any value not listed, and GetEnum
 * returns it for any string that does not match.
 */
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// Utility class for working with the deprecIndex
    /// </summary>
    public class DeprecConditionMethods
    {
        /// <summary>
        /// Average has no case of its own and is reached through default, along with any value
        /// outside the named ones.
        /// </summary>
        public static string GetName(DeprecCondition use)
        {
            switch(use)
            {
                case DeprecCondition.AboveAverage:
                    return RS.DEPREC_CONDITION_ABOVE_AVERAGE;
                case DeprecCondition.BelowAverage:
                    return RS.DEPREC_CONDITION_BELOW_AVERAGE;
                case DeprecCondition.New:
                    return RS.DEPREC_CONDITION_NEW;
                case DeprecCondition.InsReplaced:
                    return RS.DEPREC_CONDITION_INS_REPLACED;
                default:
                    return RS.DEPREC_CONDITION_AVERAGE;
            }
        }

        /// <summary>
        /// Matches by exact, case-sensitive string equality, so only the same RS texts that GetName
        /// produces map back; null or any other text yields Average.
        /// </summary>
        public static DeprecCondition GetEnum(string use)
        {
            if(use == RS.DEPREC_CONDITION_ABOVE_AVERAGE)
            {
                return DeprecCondition.AboveAverage;
            }
            if(use == RS.DEPREC_CONDITION_BELOW_AVERAGE)
            {
                return DeprecCondition.BelowAverage;
            }
            if(use == RS.DEPREC_CONDITION_NEW)
            {
                return DeprecCondition.New;
            }
            if(use == RS.DEPREC_CONDITION_INS_REPLACED)
            {
                return DeprecCondition.InsReplaced;
            }
            if(use == RS.DEPREC_CONDITION_AVERAGE)
            {
                return DeprecCondition.Average;
            }
            return DeprecCondition.Average;
        }
    }
}
