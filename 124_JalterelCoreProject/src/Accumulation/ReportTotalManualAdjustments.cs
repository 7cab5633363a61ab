/*
 * Holds user-entered corrections to report totals as per-coverage adjustments layered over one
 * ReportTotals instance. Each setter reads the current coverage amount from the matching
 * ReportTotals breakdown and stores what Calculate.Adjustment derives from it and the requested
 * amount. Each getter returns that breakdown's current amount plus the stored adjustment. ResetAll
 * clears every map and both flags.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
  //=============================================================================
  /// <summary>
  /// Report Totals adjustments by the user (in the UI) get collected here to be 
  /// used to do the final report totals.
  /// </summary>
  public class ReportTotalManualAdjustments
  {
    /// <summary>
    /// Each map is keyed by coverage ID and holds an adjustment that is added on top of the
    /// matching ReportTotals breakdown, not the user's amount itself.
    /// </summary>
    readonly BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwiAdj = new BreakdownByIdDoubleVal();
    readonly BreakdownByIdDoubleVal _nonRecDeprecWithAddonsAdj = new BreakdownByIdDoubleVal();
    readonly BreakdownByIdDoubleVal _recDeprecWithAddonsAdj = new BreakdownByIdDoubleVal();
    readonly BreakdownByIdDoubleVal _deductAdj = new BreakdownByIdDoubleVal();
    readonly BreakdownByIdDoubleVal _overLimitsACVAdj = new BreakdownByIdDoubleVal();
    readonly BreakdownByIdDoubleVal _overLimitsRCAdj = new BreakdownByIdDoubleVal();
    /// <summary>
    /// Shared with the owning ReportTotals; every Set and Get reads its current breakdowns, so an
    /// adjustment is relative to whatever value was there when it was set.
    /// </summary>
    ReportTotals _reportTotals;

    internal ReportTotalManualAdjustments(ReportTotals reportTotals)
    {
      _reportTotals = reportTotals;
    }

    /// <summary>
    /// Only stored and read here; ResetAll returns it to false.
    /// </summary>
    bool _rptTotalsWillSetOverLimits;
    /// <summary>Are the report totals just about to be set? Essentially, 
    /// this is a refresh anyway so we need to just read the Adjusted values uncalculated.</summary>
    public bool ReportTotalWillSetAmtOverLimits
    {
      get { return _rptTotalsWillSetOverLimits; }
      set { _rptTotalsWillSetOverLimits = value; }
    }

    /// <summary>
    /// Becomes true on the first SetDeductAdjusted call and stays true until ResetAll, whatever
    /// amount was passed.
    /// </summary>
    public bool HasManualDedAdjustment { get; private set; }

    /// <summary>
    /// Clears every adjustment, the two over limits adjustments included.
    /// </summary>
    public void ResetAll()
    {
      _rcvWithPFAndAddonsNoPwiAdj.Reset();
      _nonRecDeprecWithAddonsAdj.Reset();
      _recDeprecWithAddonsAdj.Reset();
      _deductAdj.Reset();
      _overLimitsACVAdj.Reset();
      _overLimitsRCAdj.Reset();
      _rptTotalsWillSetOverLimits = false;
      HasManualDedAdjustment = false;
    }

    public void SetRCVWithPFAndAddonsNoPwi(int covID, double amt)
    {
      // The base is read at set time; if this report total later changes, the getter returns the
      // new base plus the adjustment stored here.
      double covAmt = _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID);
      _rcvWithPFAndAddonsNoPwiAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
    }
    public double GetRCVWithPFAndAddonsNoPwi(int covID)
    {
      double covAmt = _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID);
      covAmt += _rcvWithPFAndAddonsNoPwiAdj.GetAmountByID(covID); 
      return covAmt;
    }
    /// <summary>
    /// Reads the factored total directly; no adjustment map exists for it, so no setter in this
    /// class changes what it returns.
    /// </summary>
    public double GetFactoredRCVWithPFAndAddonsNoPwi(int covID)
    {
      double covAmt = _reportTotals._factoredRCVWithPFAndAddonsNoPwi.GetAmountByID(covID);
      return covAmt;
    }

    public void SetNonRecDeprecWithAddons(int covID, double amt)
    {
      double covAmt = _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID);
      _nonRecDeprecWithAddonsAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
    }
    public double GetNonRecDeprecWithAddons(int covID)
    {
      double covAmt = _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID);
      covAmt += _nonRecDeprecWithAddonsAdj.GetAmountByID(covID);
      return covAmt;
    }

    public void SetRecDeprecWithAddons(int covID, double amt)
    {
      double covAmt = _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID);
      _recDeprecWithAddonsAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
    }
    public double GetRecDeprecWithAddons(int covID)
    {
      double covAmt = _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID);
      covAmt += _recDeprecWithAddonsAdj.GetAmountByID(covID);
      return covAmt;
    }

    public void SetDeductAdjusted(int covID, double amt)
    {
      double covAmt = _reportTotals._deduct.GetAmountByID(covID);
      _deductAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
      HasManualDedAdjustment = true;
    }
    public double GetDeductAdjusted(int covID)
    {
      double covAmt = _reportTotals._deduct.GetAmountByID(covID);
      covAmt += _deductAdj.GetAmountByID(covID);
      return covAmt;
    }

    /// <summary>
    /// Exposes the adjustment map itself, not base plus adjustment, to code in this assembly.
    /// </summary>
    internal BreakdownByIdDoubleVal AmtOverLimitsACV { get { return _overLimitsACVAdj; } }
    public void SetAmtOverLimitsACV(int covID, double amt)
    {
      double covAmt = _reportTotals._amtOverLimitsACV.GetAmountByID(covID);
      _overLimitsACVAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
    }
    public double GetAmtOverLimitsACV(int covID)
    {
      double covAmt = _reportTotals._amtOverLimitsACV.GetAmountByID(covID);
      covAmt += _overLimitsACVAdj.GetAmountByID(covID);
      return covAmt;
    }

    internal BreakdownByIdDoubleVal AmtOverLimitsRC { get { return _overLimitsRCAdj; } }
    public void SetAmtOverLimitsRC(int covID, double amt)
    {
      // The full RC over-limits total is the base for this adjustment.
      double covAmt = _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID);
      _overLimitsRCAdj.Set(covID, Calculate.Adjustment(amt, covAmt));
    }
    public double GetAmtOverLimitsRC(int covID)
    {
      double covAmt = _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID);
      covAmt += _overLimitsRCAdj.GetAmountByID(covID);
      return covAmt;
    }
  }
}
