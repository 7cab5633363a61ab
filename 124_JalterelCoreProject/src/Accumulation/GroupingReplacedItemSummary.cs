/*
 * Sums the activity breakdowns of only the items marked for replacement and counts those items. It
 * then reports the RCV total and the RCV tax total of that sum.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
  public class GroupingReplacedItemSummary
  {
    /// <summary>
    /// Items not marked for replacement change neither the breakdown nor LineItemCount.
    /// </summary>
    public void Add(ITransferItemDoc item, ActivityBreakdown actBD)
    {
      if (!item.MarkedForReplacement)
      {
        return;
      }

      _actBd.Add(actBD);
      LineItemCount++;
    }

    public int LineItemCount { get; private set; }

    public double GetRCV()
    {
      ActBDCalcSumValues vals = new ActBDCalcSumValues();
      vals.vType = ValueType.RCV;
      vals.epType = ExtPriceType.Total;
      return _actBd.CalculateSum(vals);
    }

    public double GetTaxes()
    {
      ActBDCalcSumValues vals = new ActBDCalcSumValues();
      vals.vType = ValueType.RCV;
      vals.epType = ExtPriceType.TaxTotal;
      return _actBd.CalculateSum(vals);
    }

    ActivityBreakdown _actBd = new ActivityBreakdown();
  }
}
