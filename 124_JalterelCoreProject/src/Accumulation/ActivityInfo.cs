/*
 * Pairs an activity code with a RepairedByBreakdown of its totals. Filling, summing, price data
 * and labor component accumulation are all forwarded to that breakdown. Add and Subtract change
 * only the totals and keep this instance's code.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
  public class ActivityInfo
  {
    string _actCode;
    /// <summary>
    /// Starts as a new empty breakdown, so an info built from a code alone can be added to or
    /// subtracted from at once.
    /// </summary>
    RepairedByBreakdown _actTotals = new RepairedByBreakdown();

    public ActivityInfo(ActivityInfo peer)
    {
      Assign(peer);
    }

    public ActivityInfo(string actCode, RepairedByBreakdown totals)
    {
      _actCode = actCode;
      _actTotals = new RepairedByBreakdown(totals);
    }

    public ActivityInfo(string actCode)
    {
      _actCode = actCode;
    }

    /// <summary>
    /// Makes a copy of the peer
    /// </summary>
    public void Assign(ActivityInfo peer)
    {
      // A new RepairedByBreakdown is made from the peer's, so the two infos never hold the same
      // breakdown object.
      _actCode = peer._actCode;
      _actTotals = new RepairedByBreakdown(peer._actTotals);
    }

    public void Add(ActivityInfo peer)
    {
      _actTotals.Add(peer._actTotals);
    }

    public void Subtract(ActivityInfo peer)
    {
      _actTotals.Subtract(peer._actTotals);
    }

    /// <summary>
    /// Setting a new code does not change the key under which an ActivityBreakdown stores this
    /// info.
    /// </summary>
    public string ActCode
    {
      get
      {
        return _actCode;
      }
      set
      {
        _actCode = value;
      }
    }

    public RepairedByBreakdown ActTotals
    {
      get
      {
        return _actTotals;
      }
    }

    internal void FillFromTransferItem(ItemFillParams itemFillParams)
    {
      _actTotals.FillFromTransferItem(itemFillParams);
    }

    public double CalculateSum(ActBDCalcSumValues cValues)
    {
      return _actTotals.CalculateSum(cValues);
    }

    public Busi.Transfer.ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
    {
      return _actTotals.GetExtPriceData(cValues);
    }

    public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
    {
      _actTotals.AccumLabCompList(cValues, labCompList);
    }
  }
}
