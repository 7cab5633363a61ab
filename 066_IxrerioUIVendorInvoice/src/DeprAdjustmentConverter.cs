/*
 * Converts between an integer basis code (0, 1 or 2) and its resource string for WPF bindings.
 * ConvertBack reverses Convert by matching the same three strings.
 */
using System;
using Jalterel.Core.ResourceStrings.Data;
using System.Windows.Data;

namespace Ixrerio.UI.VendorInvoice
{
    public class DeprAdjustmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A boxed long or any other non-int value, including null, skips the mapping and ends
            // as null.
            if (value is int)
            {
                int deprBasis = (int)value;
                if (deprBasis == 0)
                {
                    return RS.DEPR_ADJ_BASIS_AVG;
                }

                else if (deprBasis == 1)
                {
                    return RS.DEPR_ADJ_BASIS_BELOW_AVG;
                }
                else if (deprBasis == 2)
                {
                    return RS.DEPR_ADJ_BASIS_ABOVE_AVG;
                }
            }

            // Int codes outside 0–2 also end here, e.g. 3 or -1 give null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Non-string input becomes null here and so gives -1, just like unmatched text.
            string deprBasisTxt = value as string;
            if (deprBasisTxt == null)
                return -1;

            else if (deprBasisTxt == RS.DEPR_ADJ_BASIS_AVG)
            {
                return 0;
            }
            else if (deprBasisTxt == RS.DEPR_ADJ_BASIS_BELOW_AVG)
            {
                return 1;
            }
            else if (deprBasisTxt == RS.DEPR_ADJ_BASIS_ABOVE_AVG)
            {
                return 2;
            }
            // String equality is ordinal and case-sensitive, so text differing only in case or
            // spacing gives -1.
            return -1;
        }
    }
}
