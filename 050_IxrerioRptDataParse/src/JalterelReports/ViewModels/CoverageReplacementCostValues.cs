/*
 * Turns one coverage's replacement-cost figures into display strings for a report. Each amount is
 * read from the shared CoverageSummariesCalculator by coverage ID and formatted with the given
 * culture. Fees are the project's permit and fee items tied to that coverage. Taxes are built from
 * the project's full sales tax list together with the coverage's own tax calculator.
 * CoverageSummary makes one instance for each coverage it shows.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using Busi.EstimateData;
  using Calculators;
  using Calculators.Fees;
  using Calculators.Taxes;
  using Core.Sys;
  using Jalterel.Core.Project;
  using Jalterel.Core.Project.Extensions.ProjDoc;
  using Jalterel.Core.Project.ProjDoc;
  using Ixrerio.Data.ProjDoc;

  public class CoverageReplacementCostValues {
    public CoverageReplacementCostValues(CultureInfo cultureInfo, CoverageSummariesCalculator calculator,
        EstData estData,
        ICoverageDoc coverage) {

      var coverageId = coverage.ID;
      var overHead = calculator.OverheadForCoverage(coverageId);
      var profit = calculator.ProfitForCoverage(coverageId);

      BaseServiceCharge = calculator.BaseServiceChargeForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      // The estimate document is cast to ProjectDoc, so a document of another type throws
      // InvalidCastException here.
      Fees = MakeFees(cultureInfo, calculator.FeeCalculatorForCoverage(coverageId),
        GetFeesForCoverage(((ProjectDoc)estData.EstimateDoc).Prm.PermitsAndFees, coverageId));
      GrandTotalAdjustment = calculator.GrandTotalAdjustmentForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      HaveGrandTotalAdjustment = calculator.HaveGrandTotalAdjustmentForCoverage(coverageId);
      LineItemTotal = calculator.LineItemTotalForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      // N2 gives grouped digits with two decimals, so 1234.5 becomes 1,234.50 under en-US.
      Overhead = overHead
        .Map(amount => amount.ToString("N2", cultureInfo));
      // The flags test the raw amounts, so 0.001 formats as 0.00 yet still sets OverheadNotZero.
      OverheadNotZero = overHead != 0.0;
      Profit = profit
        .Map(amount => amount.ToString("N2", cultureInfo));
      ProfitNotZero = profit != 0.0;
      ReplacementCostMinusAdjustment = calculator.RCVMinusGTAForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      ReplacementCostValue = calculator.RCVForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      // RCV is fetched a second time for the currency format: C2 turns 1234.5 into $1,234.50 under
      // en-US.
      ReplacementCostValueWithSymbol = calculator.RCVForCoverage(coverageId)
        .Map(amount => amount.ToString("C2", cultureInfo));
      // Unlike fees, the sales tax list is not filtered by coverage here; only the calculator
      // passed in is specific to the coverage.
      Taxes = new Taxes(cultureInfo, calculator.SalesTaxCalculatorForCoverage(coverageId),
        ((ProjectDoc)estData.EstimateDoc).Prm.SalesTaxes);
    }

    public string BaseServiceCharge { get; }
    public Fee[] Fees { get; }
    public string GrandTotalAdjustment { get; }
    public bool HaveGrandTotalAdjustment { get; }
    public string LineItemTotal { get; }
    public string Overhead { get; }
    public bool OverheadNotZero { get; }
    public string Profit { get; }
    public bool ProfitNotZero { get; }
    public string ReplacementCostMinusAdjustment { get; }
    public string ReplacementCostValue { get; }
    public string ReplacementCostValueWithSymbol { get; }
    public Taxes Taxes { get; }

    /// <summary>
    /// Keeps the input order and builds a Fee for every item. Only afterwards does it drop any
    /// whose FeeName is exactly "Adjustment", compared case-sensitively. No matching items give an
    /// empty array.
    /// </summary>
    Fee[] MakeFees(CultureInfo cultureInfo, IFeeCalculator feeCalculator, IEnumerable<IPermitFeeDoc> fees) {
      return fees
        .Select((IPermitFeeDoc fee) =>
          new FeeData {
            FeeName = fee.Description,
            FeeId = fee.ID
          })
        .Select(feeData => new Fee(cultureInfo, feeData, feeCalculator))
        .Where(fee => fee.FeeName != "Adjustment")
        .ToArray();
    }

    /// <summary>
    /// Keeps items whose KnownCoverageID equals the ID. The result is lazy and is enumerated once
    /// by ToArray in MakeFees.
    /// </summary>
    IEnumerable<IPermitFeeDoc> GetFeesForCoverage(IPermitsFeesDoc permitsAndFees, int coverageId) {
      return permitsAndFees.Items
        .Where(fee => fee.KnownCoverageID == coverageId);
    }
  }
}
