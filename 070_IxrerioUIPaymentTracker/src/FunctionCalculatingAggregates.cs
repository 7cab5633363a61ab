/*
 * Grid aggregates that total one numeric column while leaving out rows marked Deleted. Each
 * constructor sets AggregationExpression to its private GetTotal. GetTotal returns 0 for an empty
 * group; otherwise it filters out deleted items and passes the rest to Total. The abstract base
 * serves PTRow columns through one subclass per property, each overriding Total with a plain Sum.
 * A separate class does the same for the Amt of PTPayRow items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;

using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Subclasses override only Total and get the deleted-row filter from GetTotal. For BaseAmount
    /// values 10, 20 (Deleted) and 5, the aggregate is 15.
    /// </summary>
    public abstract class SumExcludingDeletedFunction : AggregateFunction<PTRow, double>
    {
        public SumExcludingDeletedFunction()
        {
            this.AggregationExpression =
                items => GetTotal(items);
        }

        private double GetTotal(IEnumerable<PTRow> source)
        {
            // Count enumerates the group once before the filtered Sum enumerates it again. The
            // check only chooses between returning 0 and summing. A group where every row is
            // deleted also yields 0, because Sum of an empty sequence is 0.
            var count = source.Count();

            if (count > 0)
            {
                var nonDeletedItems = source.Where(i => i.Deleted == false);

                var totalItems =
                    this.Total(nonDeletedItems);

                return totalItems;
            }

            return 0;
        }

        /// <summary>
        /// Gets only non-deleted rows when reached through GetTotal. A direct call sums whatever it
        /// is given, deleted rows included.
        /// </summary>
        public abstract double Total(IEnumerable<PTRow> source);
    }

    public class BaseAmountSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.BaseAmount);
        }
    }

    public class BSCSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.BSC);
        }
    }

    public class AddOnsSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.AddOns);
        }
    }

    public class SalesTaxSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.SalesTax);
        }
    }

    public class ReplacementCostSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.RepCost);
        }
    }

    public class RecDepSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.RecDep);
        }
    }

    public class NonRecDepSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.NonRecDep);
        }
    }

    public class ACVSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.ACV);
        }
    }

    public class SalRetInsSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.SalRetIns);
        }
    }

    public class AdjTotSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.AdjTot);
        }
    }

    /// <summary>
    /// Class names do not always match the property they sum: this one sums ARCBase, and
    /// ActRepCostStrSumFunction sums ActRepCost.
    /// </summary>
    public class ARCBaseStrSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.ARCBase);
        }
    }

    public class ActRepCostStrSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.ActRepCost);
        }
    }

    public class EstTotSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.EstTot);
        }
    }

    public class PaidSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.Paid);
        }
    }

    public class EstRemSumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.EstRem);
        }
    }

    public class PendPaySumFunction : SumExcludingDeletedFunction
    {
        public override double Total(IEnumerable<PTRow> values)
        {
            return values.Sum(v => v.PendPay);
        }
    }

    /// <summary>
    /// Same pattern for payment rows without an abstract step. Total always sums Amt, so amounts
    /// 100, 40 (Deleted) and 60 give 160.
    /// </summary>
    public class SumExcludingDeletedPaymentsFunction : AggregateFunction<PTPayRow, double>
    {
        public SumExcludingDeletedPaymentsFunction()
        {
            this.AggregationExpression =
                items => GetTotal(items);
        }

        private double GetTotal(IEnumerable<PTPayRow> source)
        {
            var count = source.Count();

            if (count > 0)
            {
                var nonDeletedItems = source.Where(i => i.Deleted == false);

                var totalItems =
                    this.Total(nonDeletedItems);

                return totalItems;
            }

            return 0;
        }

        /// <summary>
        /// Public and not virtual. Like the PTRow Total, it does no filtering of its own when
        /// called directly.
        /// </summary>
        public double Total(IEnumerable<PTPayRow> values)
        {
            return values.Sum(v => v.Amt);
        }
    }
}
