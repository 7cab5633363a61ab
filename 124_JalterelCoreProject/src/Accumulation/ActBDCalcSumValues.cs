/*
 * Carries the choices that the accumulation sum methods read: an activity code or bracket pattern,
 * breakdown types, a value type, coverage and sublimit filters, price and tax types, and tax and
 * labor component numbers. One instance is passed down through ActivityBreakdown and ActivityInfo
 * into RepairedByBreakdown.
 */
using System;

using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  public class ActBDCalcSumValues
  {
    public string act;
    public RepairedByBreakdown.Type rbType;
    public PaidIfIncurredBreakdown.Type piiType;
    public ApplyFactorBreakdown.Type applyFactorType;
    public ReplServicesBreakdown.Type replServType;
    public OPBreakdown.Type opType;
    public ValueType vType;
    public CoverageAndSublimitCollection CoveragesAndSublimits { get; set; }
    /// <summary>
    /// Gives null when no coverage collection is set. ActivityBreakdown.CalculateCoveragePercent
    /// passes this value straight to GetTotal.
    /// </summary>
    public IEnumerable<int> CoverageIDs
    {
      get
      {
        if (CoveragesAndSublimits != null)
          return CoveragesAndSublimits.CoverageIDs;
        return null;
      }
    }
    public ExtPriceType epType;
    public object addonNum;
    public ExtPriceTaxType eptType;
    public int taxNum = -1;
    public int labCompNum = -1;
    public bool roundPiecesInAcvCalculation = true;
    public IEnumerable<int> AddonsOnTaxTypeTaxNums { get; set; }
  }

}
