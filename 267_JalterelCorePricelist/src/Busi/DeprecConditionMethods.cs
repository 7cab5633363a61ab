/*
 * Turns a depreciation condition into its localized display string from the resource table.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// deprecation condition related methods
    /// </summary>
    public class DeprecConditionMethods
    {
        public static string GetName(DeprecCondition use)
        {
            switch (use)
            {
                case DeprecCondition.AboveAverage:
                    return RS.DEPREC_CONDITION_ABOVE_AVERAGE;
                case DeprecCondition.BelowAverage:
                    return RS.DEPREC_CONDITION_BELOW_AVERAGE;
                case DeprecCondition.New:
                    return RS.DEPREC_CONDITION_NEW;
                case DeprecCondition.InsReplaced:
                    return RS.DEPREC_CONDITION_INS_REPLACED;
                // Average, and any value without its own case, land here.
                default:
                    return RS.DEPREC_CONDITION_AVERAGE;
            }
        }
    }
}
