/*
 * Formats a depreciation value for display according to its type. It also supplies fixed text for
 * the user-defined items category and a default item graphic code chosen by product.
 */
using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.ResourceStrings.Data;
namespace Jalterel.Core.Pricelist.Busi
{
    public class MiscStrings
    {
        public static string GetDepreciationString(double depreciation, double age,
            DeprecType deprecType, DeprecCondition condition)
        {
            if (DeprecType.Percentage == deprecType || DeprecType.CustomSchedule == deprecType)
            {
                // F0 rounds to a whole number, so 12.6 with a "%" symbol gives "13%".
                return (String.Format("{0:F0}" + NumberFormats.NumFmt.PercentSymbol, depreciation));
            }
            else if (DeprecType.Amount == deprecType)
            {
                return (String.Format("{0:C}", depreciation));
            }
            else  // age-condition
            {
                // condition.ToString() gives the enum member name, such as "AboveAverage", not the
                // resource text that DeprecConditionMethods.GetName returns.
                return (String.Format("{0:F0}", age) + " " + RS.YEARS_PLURAL + " " + condition.ToString());
            }

        }

        public static string MILCategoryDesc { get => "USER DEFINED ITEMS"; }

        /// <summary>
        /// Remodelers gets one fixed code; every other product gets the other.
        /// </summary>
        public static string GetPLDefaultItemGraphic(BuildProductEnum product) => product == BuildProductEnum.Remodelers ? "XNOGRM1" : "XNOG";
    }
}
