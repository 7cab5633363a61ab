/*
 * Holds a rule that compares two numeric properties of the same TransferItemDoc with Equals,
 * GreaterThan or LessThan and reports whether it holds. Both sides are read through
 * GetComparisonValue and compared with SysMath.CompareDoubles, using the sign of its result.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
    public class PropertyRelationalItem
    {
        
        public readonly FilterOptions.Filter FirstProperty;
        public readonly FilterOptions.Filter SecondProperty;
        public readonly ComparisonEnum RelationalOperator;

        public PropertyRelationalItem(ComparisonEnum comparison, FilterOptions.Filter firstProperty, FilterOptions.Filter secondProperty)
        {
            RelationalOperator = comparison;
            FirstProperty = firstProperty;
            SecondProperty = secondProperty;
        }

        public bool DoComparison(TransferItemDoc item)
        {
            var firstValue = GetComparisonValue(item, FirstProperty);
            var secondValue = GetComparisonValue(item, SecondProperty);

            // Example: GreaterThan with UnitPrice 10 and ReportedCost 8 gives a positive
            // comparison, so true; any other operator value returns false.
            switch (RelationalOperator)
            {
                case ComparisonEnum.Equals: return SysMath.CompareDoubles(firstValue, secondValue) == 0;
                case ComparisonEnum.GreaterThan: return SysMath.CompareDoubles(firstValue, secondValue) > 0;
                case ComparisonEnum.LessThan: return SysMath.CompareDoubles(firstValue, secondValue) < 0;
                default: return false;
            }
        }

        private double GetComparisonValue(TransferItemDoc item, FilterOptions.Filter property)
        {
            double result;
            switch (property)
            {
                case FilterOptions.Filter.UnitPrice:
                    // Unit price is computed from the item and its Act through
                    // TransferItemDocExtensions.
                    return TransferItemDocExtensions.GetUnitPrice(item, item.Act, 2);
                case FilterOptions.Filter.ReportedCost:
                    return item.ReportedCost;
                // Any other filter reads as 0.0, so such a property compares as zero.
                default:
                    result = 0.0;
                    break;
            }
            return result;
        }

        public PropertyRelationalItem Clone()
        {
            // The copy has the same operator and both properties.
            return new PropertyRelationalItem(RelationalOperator, FirstProperty, SecondProperty);
        }
    }
}
