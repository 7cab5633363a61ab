/*
 * Keeps one ReportTotalsInstance per category string in a sorted list and can rescale four of
 * their fields to match an overall total. AdjustToCatTotals copies _addons1, _addons2, _itemTotal
 * and _itemTotalNoPwi from each category into parallel arrays. It passes each array, with the
 * matching field of the given totals, to SysMath.ProportionallyAdjustTotal, then writes the arrays
 * back by the same index.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
	public class CategoryReportTotals
	{
		readonly SysSortedList<string, ReportTotalsInstance> _categories = new SysSortedList<string, ReportTotalsInstance>();

		public ReportTotalsInstance this[string cat]
		{
			get
			{
				ReportTotalsInstance ret;
				if(_categories.TryGetValue(cat, out ret))
					return ret;
				// An unknown category yields a new empty instance that is not stored, so changes
				// made to it are lost.
				return new ReportTotalsInstance();
			}

			set { _categories.Add(cat, value); }
		}

		internal void AdjustToCatTotals(ReportTotalsInstance totals)
		{
			var count = _categories.Count;

			var addons1 = new double[count];
			var addons2 = new double[count];
			var itemTotal = new double[count];
			var itemTotalNoPwi = new double[count];

			// get the values for each cat total
			for (int i = 0; i < count; ++i)
			{
				var catTot = _categories.Values[i];
				// A null entry leaves 0 in every array and is skipped again on write-back, so it
				// is never changed.
				if (catTot == null) continue;

				addons1[i] = catTot._addons1;
				addons2[i] = catTot._addons2;
				itemTotal[i] = catTot._itemTotal;
				itemTotalNoPwi[i] = catTot._itemTotalNoPwi;
			}

			// adjust for rounding
			SysMath.ProportionallyAdjustTotal(addons1, totals._addons1, 2, false);
			SysMath.ProportionallyAdjustTotal(addons2, totals._addons2, 2, false);
			SysMath.ProportionallyAdjustTotal(itemTotal, totals._itemTotal, 2, false);
			SysMath.ProportionallyAdjustTotal(itemTotalNoPwi, totals._itemTotalNoPwi, 2, false);

			// set back to Amounts dictionary
			for (int i = 0; i < count; ++i)
			{
				var catTot = _categories.Values[i];
				if (catTot == null) continue;

				catTot._addons1 = addons1[i];
				catTot._addons2 = addons2[i];
				catTot._itemTotal = itemTotal[i];
				catTot._itemTotalNoPwi = itemTotalNoPwi[i];
			}
		}
	}
}
