/*
 * A custom grid aggregate that reports a group's shared tax rate as text. TaxRateFunction points
 * Telerik's selector-based aggregate at the static TaxRate method by method name and declaring
 * type, so the "TaxRate" string and the class reference must stay in step with that method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Ixrerio.UI.PaymentTracker
{
    public class TaxRateFunction : Telerik.Windows.Data.EnumerableSelectorAggregateFunction
    {
        /// <summary>
        /// Returns the aggregate method name.
        /// </summary>
        protected override string AggregateMethodName
        {
            get { return "TaxRate"; }
        }

        /// <summary>
        /// Returns the method declaring type.
        /// </summary>
        protected override Type ExtensionMethodsType
        {
            get { return typeof(TaxRateAggregate); }
        }
    }

    public static class TaxRateAggregate
    {
        [NotNull]
        public static string TaxRate<TSource>(
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, double> selector)
        {
            // If all selected rates are equal, the result is the rate times 100 to three decimals,
            // so 0.0825 gives "8.250 %". Equality is exact, so 0.0825 next to 0.08250001 returns
            // "<MULT>" at once. An empty group gives "0.000 %". The format uses the current
            // culture's decimal separator.
            var taxRate = 0d;
            var count = source.Count();

            if (count > 0)
            {
                var taxRates = source.Select(i => Convert.ToDouble(selector(i)));

                var isFirst = true;

                foreach (var tax in taxRates)
                {
                    if (isFirst)
                    {
                        taxRate = tax;
                        isFirst = false;
                    }
                    else if (tax != taxRate)
                    {
                        return "<MULT>";
                    }
                }
            }

            return string.Format("{0:F3} %", taxRate * 100);
        }
    }
}
