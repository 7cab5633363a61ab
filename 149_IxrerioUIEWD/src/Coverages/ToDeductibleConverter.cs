using Ixrerio.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixrerio.UI.EWD.Coverages
{
    /// <summary>
    /// Shows a coverage row's deductible as currency text.
    /// </summary>
    public class ToDeductibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var coverageRow = value as CoverageRow;
            if (coverageRow == null)
                return null;
            // Loss of use coverage shows no deductible at all.
            if (coverageRow.Coverage.Name.Equals(RS.XC_CM_LOSS_OF_USE))
                return null;
            // When another coverage shares the deductible, that coverage object is returned
            // instead of an amount.
            if (coverageRow.SharedDeductibleCoverage != null)
                return coverageRow.SharedDeductibleCoverage;

            var converer = new ToCurrencyConverter();
            return converer.Convert(GetNumber(coverageRow), typeof(string), null, culture);
        }

        /// <summary>
        /// Subclasses choose which deductible figure is formatted.
        /// </summary>
        protected virtual double GetNumber(CoverageRow coverageRow)
        {
            return coverageRow.Deductible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "You have called a function that is not really implemented.";
        }
    }

#if false // No version of 142's CoverageRow holds a PolicyDeductible, and nothing uses this converter.
    /// <summary>
    /// Same rules, but formats the policy deductible instead of the coverage deductible.
    /// </summary>
    class ToPolicyDeductibleConverter : ToDeductibleConverter
    {
        protected override double GetNumber(CoverageRow coverageRow)
        {
            return coverageRow.PolicyDeductible;
        }
    }
#endif
}
