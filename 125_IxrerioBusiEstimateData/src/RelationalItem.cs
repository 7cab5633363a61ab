/*
 * Holds a comparison operator with one or two operand values, as plain settable data with no
 * checks.
 */
using Core.Data;

namespace Ixrerio.Busi.EstimateData
{
    public class RelationalItem
    {
        public RelationalItem(ComparisonEnum relationalOperator, double firstValue, double secondValue)
        {
            RelationalOperator = relationalOperator;
            FirstValue = firstValue;
            SecondValue = secondValue;
        }

        /// <summary>
        /// Single-operand form; SecondValue is set to 0.
        /// </summary>
        public RelationalItem(ComparisonEnum relationalOperator, double firstValue) : this(relationalOperator, firstValue, 0)
        {
        }

        public ComparisonEnum RelationalOperator { get; set; }
        public double FirstValue { get; set; }
        public double SecondValue { get; set; }
    }
}
