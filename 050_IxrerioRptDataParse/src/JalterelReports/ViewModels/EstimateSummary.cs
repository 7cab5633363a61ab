/*
 * Builds the whole-estimate summary for a report: groupings, fees, sales taxes, replacement cost,
 * grand-total adjustment, deductions and grand total. Each value is read from an
 * EstimateSummaryCalculator and formatted with the culture. The project document is taken from the
 * baggage and supplies the fee and tax lists. Fee and deduction rows go through the same build,
 * filter and format steps as the per-coverage summaries.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using System.Collections.Generic;
  using System.Linq;
  using Busi.EstimateData;
  using Calculators;
  using Calculators.Fees;
  using Core.Sys;
  using Jalterel.Core.Project;
  using Jalterel.Core.Project.ProjDoc;
  using Ixrerio.Data.ProjDoc;

  public class EstimateSummary {
    public EstimateSummary(System.Globalization.CultureInfo cultureInfo, EstimateSummaryCalculator calculator,
        EstimateBaggage estimateBaggage) {
      // Yields null when the baggage or its data is missing; that null survives the IProjectDoc
      // casts below, and reading Prm on it throws NullReferenceException.
      var estimateDoc = estimateBaggage?.EstData?.EstimateDoc;
      Groupings = new Groupings(cultureInfo, calculator.GroupingTotalCalculator, estimateBaggage);
      Fees = MakeFees(cultureInfo, calculator.FeeCalculator, ((IProjectDoc)estimateDoc).Prm.PermitsAndFees);
      Taxes = new Taxes(cultureInfo, calculator.SalesTaxCalculator, ((IProjectDoc)estimateDoc).Prm.SalesTaxes);
      ReplacementCostMinusAdjustment = calculator.RCVMinusGrandTotalAdjustment
        .Map(amount => amount.ToString("N2", cultureInfo));
      HaveGrandTotalAdjustment = calculator.HaveGrandTotalAdjustment;
      GrandTotalAdjustment = calculator.GrandTotalAdjustment
        .Map(amount => amount.ToString("N2", cultureInfo));
      ReplacementCostValue = calculator.RCV
        .Map(amount => amount.ToString("N2", cultureInfo));
      Deductions = MakeDeductions(cultureInfo, calculator.DeductionsCalculator);
      // The grand total carries the currency symbol, while the other totals here use plain N2.
      GrandTotal = calculator.GrandTotal
        .Map(amount => amount.ToString("C2", cultureInfo));
    }
    public CoverageSummaries CoverageSummaries { get; }
    public CompanyHeader CompanyHeader { get; }
    public Groupings Groupings { get; }
    /// <summary>
    /// Reads Fees, so it is true only when at least one fee other than "Adjustment" remains.
    /// </summary>
    public bool HasFees {
      get { return Fees.Any(); }
    }
    public bool HaveGrandTotalAdjustment { get; }
    public Fee[] Fees { get; }
    public string ReplacementCostMinusAdjustment { get; }
    public string ReplacementCostValue { get; }
    public Taxes Taxes { get; }
    public string GrandTotalAdjustment { get; }
    public Deduction[] Deductions { get; }
    public string GrandTotal { get; }

    /// <summary>
    /// Unlike the per-coverage version, takes every permit and fee item without filtering by
    /// coverage.
    /// </summary>
    Fee[] MakeFees(System.Globalization.CultureInfo cultureInfo, IFeeCalculator calculator,
        IPermitsFeesDoc feesDoc) {
      return feesDoc.Items
        .Select((IPermitFeeDoc fee) =>
          new FeeData {
            FeeName = fee.Description,
            FeeId = fee.ID
          })
        .Select(feeData => new Fee(cultureInfo, feeData, calculator))
        .Where(fee => fee.FeeName != "Adjustment")
        .ToArray();
    }

    /// <summary>
    /// Six rows in fixed order. Only the excess and over-limit amounts are negated; the other four
    /// are used exactly as the calculator returns them. Rows equal to 0.0 are dropped before text
    /// is set.
    /// </summary>
    Deduction[] MakeDeductions(System.Globalization.CultureInfo cultureInfo, DeductionsCalculator deductionsCalculator) {
      var deductions = new[] {
        new Deduction {
          DeductionDescription = "Less Excess",
          DeductionAmountAdjusted = -(deductionsCalculator.DeductibleAdjusted)
        },
        new Deduction {
          DeductionDescription = "Less Amount Over Limit(s)",
          DeductionAmountAdjusted = -(deductionsCalculator.OverLimitsAdjusted)
        },
        new Deduction {
          DeductionDescription = "Less Salvage Retention",
          DeductionAmountAdjusted = deductionsCalculator.SalvageRetentionAdjusted
        },
        new Deduction {
          DeductionDescription = "Less Direct Replacement",
          DeductionAmountAdjusted = deductionsCalculator.ReplacementServiceTotal
        },
        new Deduction {
          DeductionDescription = "Insured's Amount Owed for Replacement",
          DeductionAmountAdjusted = deductionsCalculator.ReplacementServiceTotalOwedByInsured
        },
        new Deduction {
          DeductionDescription = "Less Prior Payments",
          DeductionAmountAdjusted = deductionsCalculator.PriorPaymentsAdjusted
        }
      }
        .Where(deduction => deduction.DeductionAmountAdjusted != 0.0)
        .ToArray();
      SetDeductionText(cultureInfo, deductions);
      return deductions;
    }

    /// <summary>
    /// Sets the text on the filtered rows in place.
    /// </summary>
    void SetDeductionText(System.Globalization.CultureInfo cultureInfo, IEnumerable<Deduction> deductions) {
      foreach (var deduction in deductions) {
        deduction.DeductionAmountAdjustedText = deduction.DeductionAmountAdjusted.ToString("N2", cultureInfo);
      }
    }
  }
}
