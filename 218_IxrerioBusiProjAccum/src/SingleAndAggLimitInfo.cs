/*
 * Applies a per-item single limit and a running aggregate limit to a stream of items, with
 * separate totals, overages and at-limit flags for the ACV and RC sides. AddItem records each
 * item's ACV and RC (ACV plus recoverable depreciation), and both sides go through one shared
 * capping routine that returns how much fits. ReduceAggregateLimit later lowers the aggregate
 * limit by paid contributions. Those contributions are first offset by ReductionOffSet, and a
 * LimitInfo with the same combined coverage ID can recompute the limit instead. Either side is
 * then marked at the limit once its total reaches the new value.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
  public class SingleAndAggLimitInfo
  {
    /// <summary>
    /// A single limit of zero or below turns off single-item capping in every check that uses it.
    /// </summary>
    private readonly double _single = 0.0;
    /// <summary>
    /// Once a side is at the limit, each later item on that side contributes nothing and goes
    /// wholly to overage.
    /// </summary>
    private bool _acvAtAggLimit = false;
    private bool _rcAtAggLimit = false;
    private double _acvTotalSoFar = 0.0;
    private double _rcTotalSoFar = 0.0;
    /// <summary>
    /// Overage holds every amount that was cut off. Single-item overage counts only the excess over
    /// the single limit, even after the aggregate limit is reached.
    /// </summary>
    private double _acvOverage = 0.0;
    private double _rcOverage = 0.0;
    private double _pwiPortionOfRCOverage = 0.0;
    private double _acvSingleItemOverage = 0.0;
    private double _rcSingleItemOverage = 0.0;
    private int _itemCount = 0;

    /// <summary>
    /// When set, the aggregate branch runs even if AggregateLimit is zero, so a shared zero limit
    /// turns each item into overage.
    /// </summary>
    public bool IsShared { get; set; }
    public int CombinedCoverageID { get; set; }
    public double ReductionOffSet { get; set; }

    public SingleAndAggLimitInfo(double single, double aggregate)
    {
      _single = single;
      AggregateLimit = aggregate;
      OriginalAggregateLimit = aggregate;
      _acvSingleItemOverage = 0.0;
      _rcSingleItemOverage = 0.0;
    }

    /// <summary>
    /// Returns the capped ACV contribution and passes out the capped RC one, while ACV, RCV and
    /// RecoverableDepr keep the uncapped sums.
    /// </summary>
    public double AddItem(double acvAmt, double recDepr, out double rcContribution, bool isPWI)
    {
      this._itemCount++;

      this.ACV += acvAmt;
      // For example, ACV 800 with recoverable depreciation 200 gives an RC amount of 1000.
      double rcAmt = acvAmt + recDepr;
      this.RCV += rcAmt;
      this.RecoverableDepr += recDepr;

      rcContribution = this.AddItemRcAmounts(rcAmt, isPWI);
      return this.AddItemAcvAmounts(acvAmt);
    }


    internal double AddItemAcvAmounts(double itemAcvAmt)
    {
      return AddItemAmounts(itemAcvAmt, ref _acvAtAggLimit, ref _acvOverage, ref _acvSingleItemOverage, ref _acvTotalSoFar);
    }

    internal double AddItemRcAmounts(double itemRcAmt, bool isPWI)
    {
      return AddItemAmounts(itemRcAmt, ref _rcAtAggLimit, ref _rcOverage, ref _rcSingleItemOverage, ref _rcTotalSoFar, ref _pwiPortionOfRCOverage, isPWI);
    }

    private double AddItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage, ref double singleItemOverage, ref double totalSoFar)
    {
      // Only the RC side keeps a PWI portion, so here it goes into a local that is thrown away.
      double pwiOverage = 0;
      return AddItemAmounts(itemAmt, ref atAggLimit, ref overage, ref singleItemOverage, ref totalSoFar, ref pwiOverage, false);
    }

    /// <summary>
    /// Returns the part of itemAmt that fits under the limits, adds the excess to overage (and to
    /// pwiOverage when isPWI), and advances totalSoFar by the contribution only.
    /// </summary>
    private double AddItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage, ref double singleItemOverage, ref double totalSoFar, ref double pwiOverage, bool isPWI)
    {
      // A zero item returns at once, so it adds no single-item overage and leaves totalSoFar
      // unchanged, though AddItem has already counted it.
      if (SysMath.IsZero(itemAmt))
      {
        return itemAmt;
      }

      double itemContribution = itemAmt;
      // This runs before the at-limit check, so single-item overage also grows for items that
      // arrive after the aggregate limit is reached.
      AddToSingleItemOverage(itemAmt, ref singleItemOverage);

      // For example, a 700 item arriving after the limit adds 700 to overage and contributes 0.
      if (atAggLimit)
      {
        overage += itemAmt;
        if (isPWI)
        {
          pwiOverage += itemAmt;
        }

        return 0;
      }
      else
      {
        // Once the single limit is below what is left of the aggregate, or there is no aggregate
        // limit (zero and not shared), only the single limit caps the item. Example: aggregate 5000, 1000 used, single 2500 gives 4000 left, so a 3000
        // item contributes 2500 with an overage of 500.
        double amtLeft = AggregateLimit - totalSoFar;
        if (_single > 0 && (SysMath.CompareDoubles(_single, amtLeft) < 0 || (SysMath.IsZero(AggregateLimit) && !IsShared)))
        {
          if (SysMath.CompareDoubles(itemAmt, _single) > 0)
          {
            double temp = itemAmt - _single;
            overage += temp;
            if (isPWI)
            {
              pwiOverage += temp;
            }

            itemContribution = _single;
          }
        }
        else if (AggregateLimit > 0 || IsShared)
        {
          // An item equal to or above what is left contributes only the remainder and marks the
          // side at the limit. For example, aggregate 5000 with 4200 used and a 1000 item gives
          // 800, with 200 overage.
          int compareResult = SysMath.CompareDoubles(itemAmt, amtLeft);
          if (compareResult >= 0)
          {
            double temp = itemAmt - amtLeft;
            overage += temp;
            if (isPWI)
            {
              pwiOverage += temp;
            }

            atAggLimit = true;
            itemContribution = amtLeft;
          }
        }
      }

      totalSoFar += itemContribution;

      return itemContribution;
    }

    private void AddToSingleItemOverage(double itemAmt, ref double singleItemOverage)
    {
      // For example, single 2500 and an item of 3000 add 500.
      if (_single > 0 && SysMath.CompareDoubles(_single, itemAmt) < 0)
      {
        singleItemOverage += (itemAmt - _single);
      }
    }

    /// <summary>
    /// Returns how far the limit dropped. The new limit is, in order: a forced limit from the
    /// combined coverage path, the total of a side already at the limit, or a plain subtraction
    /// floored at zero.
    /// </summary>
    public double ReduceAggregateLimit(double acvContribution, double rcContribution, [NotNull] LimitInfo limitInfo)
    {
      double originalAggLimit = AggregateLimit;
      double acvLimitReduction = acvContribution;
      double rcLimitReduction = rcContribution;
      int combinedCovId = limitInfo.CombinedCoverageID;

      // For example, with an offset of 300, ACV 1000 and RC 1200 reduce the limit by 700 and 900,
      // and the offset falls to 0.
      if (!SysMath.IsZero(ReductionOffSet))
      {
        double acvOffsetAmt, rcOffsetAmt;
        acvLimitReduction = CalculateApplicableReductionAmount(acvContribution, out acvOffsetAmt, combinedCovId);
        rcLimitReduction = CalculateApplicableReductionAmount(rcContribution, out rcOffsetAmt, combinedCovId);
        // For a matching combined coverage both used amounts are negative, so the offset grows by
        // the smaller contribution.
        ReductionOffSet -= Math.Max(acvOffsetAmt, rcOffsetAmt);
      }

      // The ACV reduction is held to no more than the RC reduction.
      if (SysMath.CompareDoubles(acvLimitReduction, rcLimitReduction) > 0)
      {
        acvLimitReduction = rcLimitReduction;
      }

      // Either call may set that side's at-limit flag by ref, and the flag checks below see it.
      double? acvNewForceLimit;
      this.PrepForLimitReduction(acvLimitReduction, ref _acvAtAggLimit, _acvTotalSoFar, limitInfo, true, out acvNewForceLimit);
      double? rcNewForceLimit;
      this.PrepForLimitReduction(rcLimitReduction, ref _rcAtAggLimit, _rcTotalSoFar, limitInfo, false, out rcNewForceLimit);

      if (acvNewForceLimit.HasValue && rcNewForceLimit.HasValue)
      {
        // For example, forced limits of 4000 and 3500 give 3500.
        AggregateLimit = Math.Min(acvNewForceLimit.Value, rcNewForceLimit.Value);
      }
      else if (acvNewForceLimit.HasValue)
      {
        AggregateLimit = acvNewForceLimit.Value;
      }
      else if(rcNewForceLimit.HasValue)
      {
        AggregateLimit = rcNewForceLimit.Value;
      }
      else if (this.AcvAtAggregateLimit)
      {
        // A side at the limit freezes the aggregate at what that side has used; ACV is checked
        // before RC.
        AggregateLimit = _acvTotalSoFar;
      }
      else if (this.RcAtAggregateLimit)
      {
        AggregateLimit = _rcTotalSoFar;
      }
      else // neither total so far is at the aggregate limit, just reduce it
      {
        // For example, limit 5000 with reductions 700 and 900 becomes 4100.
        AggregateLimit = SysMath.AtLeastZero(AggregateLimit - Math.Max(acvLimitReduction, rcLimitReduction));
      }

      // recheck the total so far values to see if they should set to the agg limit now
      if (!this.AcvAtAggregateLimit && SysMath.CompareDoubles(_acvTotalSoFar, AggregateLimit) >= 0)
      {
        // Clamping the total to the new limit makes each later item on this side pure overage.
        _acvTotalSoFar = AggregateLimit;
        _acvAtAggLimit = true;
      }
      if (!this.RcAtAggregateLimit && SysMath.CompareDoubles(_rcTotalSoFar, AggregateLimit) >= 0)
      {
        _rcTotalSoFar = AggregateLimit;
        _rcAtAggLimit = true;
      }

      // For example, a drop from 5000 to 4100 returns 900.
      return (originalAggLimit - AggregateLimit);
    }

    /// <summary>
    /// Returns what is left of amount after the offset, and passes out how much of the offset it
    /// used. For example, offset 300 and amount 200 give 0 and use 200.
    /// </summary>
    private double CalculateApplicableReductionAmount(double amount, out double reductionAmount, int combinedCovId)
    {
      if (combinedCovId > 0 && combinedCovId == this.CombinedCoverageID)
      {
        reductionAmount = -amount; // setting reduction amount to a negative to increase instead
        return amount;
      }

      double finalAmt;
      if (SysMath.CompareDoubles(amount, this.ReductionOffSet) >= 0)
      {
        finalAmt = amount - this.ReductionOffSet;
        reductionAmount = this.ReductionOffSet;
      }
      else
      {
        finalAmt = 0;
        reductionAmount = amount;
      }

      return finalAmt;
    }

    /// <summary>
    /// Either marks the side at the limit, when the reduction covers what is left, or sets a forced
    /// limit through the combined coverage path. Otherwise newLimitAmt stays null.
    /// </summary>
    private void PrepForLimitReduction(double amount,
                                      ref bool atAggLimit, 
                                      double totalSoFar, 
                                      [NotNull] LimitInfo limitInfo,
                                      bool acv,
                                      [CanBeNull] out double? newLimitAmt)
    {
      newLimitAmt = null;

      if (atAggLimit)
      {
        return;
      }

      int limCombinedCovId = limitInfo.CombinedCoverageID;
      if (limCombinedCovId > 0 && limCombinedCovId == this.CombinedCoverageID)  // the combined agg amount needs to have the amount recalculated so it reflects the updated limit amounts.
      {
        double newLimAmt = acv ? limitInfo.GetACVAmount(true) : limitInfo.GetRCAmount(true);
        double limOverageAmt = limitInfo.GetOverageAmount(!acv, true, null);
        // The original limit, minus the amount LimitInfo reports for this side, plus its overage,
        // floored at zero. For example, 10000 - 7000 + 500 = 3500.
        double limits = SysMath.AtLeastZero(limitInfo.OriginalLimitAmount - newLimAmt + limOverageAmt);
        if (!SysMath.IsZero(limits))  // a zero new limit falls back to the regular reduction below.
        {
          newLimitAmt = (SysMath.CompareDoubles(AggregateLimit, limits) <= 0 ? AggregateLimit : limits);
          // The result is the smaller of the aggregate and that value, but never below what this
          // side has used. For example, 5000 and 3500 with 3800 used give 3800.
          newLimitAmt = (SysMath.CompareDoubles(newLimitAmt.Value, totalSoFar) >= 0 ? newLimitAmt : totalSoFar);
          return;
        }
      }
      else if (SysMath.IsZero(totalSoFar))  // if total so far is 0 then it wasn't part of the aggregate limit used to cover the loss.
      {
        return;
      }

      double amtLeft = AggregateLimit - totalSoFar; // distribute the reduction amount across claim lines that potentially aren't at the limit yet.
      if (SysMath.CompareDoubles(amount, amtLeft) >= 0)
      {
        // Only the flag changes here; the caller changes AggregateLimit.
        atAggLimit = true;
      }
    }

    public bool HasItems()
    {
      return _itemCount > 0;
    }

    /// <summary>
    /// One item uses the single limit when it is positive, and the aggregate otherwise. Two or more
    /// items use the aggregate, and no items give 0.
    /// </summary>
    public double GetApplicableLimit()
    {
      double limit = 0.0;
      if (_itemCount > 1)
      {
        limit = this.AggregateLimit;
      }
      else if (_itemCount > 0)
      {
        limit = _single > 0 ? _single : this.AggregateLimit;
      }

      return limit;
    }

    public double GetOverageAmount(bool rcOverage)
    {
      return rcOverage ? this.RCOverageAmount : this.ACVOverageAmount;
    }

    public double GetSingleLimitOverageAmount(bool rcOverage)
    {
      return rcOverage ? this.RCSingleItemOverageAmount : this.ACVSingleItemOverageAmount;
    }


    public double SingleLimit { get { return _single; } }
    /// <summary>
    /// After construction only ReduceAggregateLimit changes this, while OriginalAggregateLimit
    /// keeps the constructor value.
    /// </summary>
    public double AggregateLimit { get; private set; }
    public double OriginalAggregateLimit { get; private set; }
    public double ACVOverageAmount { get { return _acvOverage; } }
    public double RCOverageAmount { get { return _rcOverage; } }
    public double PwiPortionOfRcOverage { get { return _pwiPortionOfRCOverage; } }
    public double ACVSingleItemOverageAmount { get { return _acvSingleItemOverage; } }
    public double RCSingleItemOverageAmount { get { return _rcSingleItemOverage; } }
    public double ACV { get; private set; }
    public double RCV { get; private set; }
    public double RecoverableDepr { get; private set; }
    public bool AbsorbDeductible { get; set; }
    public bool AcvAtAggregateLimit { get { return _acvAtAggLimit; } }
    public bool RcAtAggregateLimit { get { return _rcAtAggLimit; } }
  }

}
