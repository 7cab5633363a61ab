/*
 * Keeps report totals per category in a sorted list and scales them so that they sum to overall
 * totals. The indexer is write-only and passes each assignment to the list's Add.
 * AdjustToCatTotals reads four amounts from every category, adjusts each set as a whole and writes
 * the results back in the same order.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public class CategoryReportTotals
    {
        private readonly SysSortedList<string, ReportTotalsInstance> _categories = new SysSortedList<string, ReportTotalsInstance>();
        
        public ReportTotalsInstance this[string cat]
        {
            set
            {
                _categories.Add(cat, value);
            }
        }

        /// <summary>
        /// Copies the four amounts into parallel arrays in list order, and null entries stay 0
        /// there. Each array is then passed to SysMath.ProportionallyAdjustTotal with the matching
        /// amount from totals and the argument 2. The adjusted values are written back to the same
        /// non-null entries by index.
        /// </summary>
        internal void AdjustToCatTotals(ReportTotalsInstance totals)
            //---------------------------------------
        {
            var count = _categories.Count;
            double[] addons1Arr = new double[count];
            double[] addons2Arr = new double[count];
            double[] itemTotalsArr = new double[count];
            double[] itemTotalsNoPwiArr = new double[count];
            for (int i = 0; i < count; i++)
            {
                var catVal = _categories.Values[i];
                if (catVal != null)
                {
                    addons1Arr[i] = catVal._addons1;
                    addons2Arr[i] = catVal._addons2;
                    itemTotalsArr[i] = catVal._itemTotal;
                    itemTotalsNoPwiArr[i] = catVal._itemTotalNoPwi;
                }
            }
            SysMath.ProportionallyAdjustTotal(addons1Arr, totals._addons1, 2);
            SysMath.ProportionallyAdjustTotal(addons2Arr, totals._addons2, 2);
            SysMath.ProportionallyAdjustTotal(itemTotalsArr, totals._itemTotal, 2);
            SysMath.ProportionallyAdjustTotal(itemTotalsNoPwiArr, totals._itemTotalNoPwi, 2);
            for (int i = 0; i < count; i++)
            {
                var catVal = _categories.Values[i];
                if (catVal != null)
                {
                    catVal._addons1 = addons1Arr[i];
                    catVal._addons2 = addons2Arr[i];
                    catVal._itemTotal = itemTotalsArr[i];
                    catVal._itemTotalNoPwi = itemTotalsNoPwiArr[i];
                }
            }
        }
    }
}
