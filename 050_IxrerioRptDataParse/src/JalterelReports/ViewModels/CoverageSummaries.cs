/*
 * Builds the per-coverage claim summaries for a report from estimate data. CoverageSummaries picks
 * the project's coverages that are not additional and that the estimate reports as in use, then
 * makes a CoverageSummary for each one in document order. Each summary reads its actual cash
 * value, depreciation, deduction and net claim amounts from the shared calculator by coverage ID
 * and formats them with the culture. It also nests a CoverageReplacementCostValues for the
 * replacement-cost side. Deduction rows are built, filtered to nonzero amounts, and only then
 * given display text.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using System.Collections.Generic;
  using System.Linq;
  using Busi.EstimateData;
  using Calculators;
  using Core.Sys;
  using Jalterel.Core.Project.Extensions.ProjDoc;
  using Jalterel.Core.Project.ProjDoc;
  using Ixrerio.Data.ProjDoc;

  public class CoverageSummaries {
    public CoverageSummaries(System.Globalization.CultureInfo cultureInfo, CoverageSummariesCalculator calculator,
        EstData estData) {
      // A coverage is kept only when it is not additional and CoverageInUseByItems returns true
      // for its ID. The four true flags are passed through unchanged.
      WithItems = ((ProjectDoc)estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.Items
        .Where(coverage =>
          coverage.IsAdditionalCoverage() == false &&
          estData.CoverageInUseByItems(
            coverage.ID,
            true,
            true,
            true,
            true
          ))
        .Select(coverage => new CoverageSummary(cultureInfo, calculator, estData, coverage))
        .ToArray();
    }
    /// <summary>
    /// Empty when no coverage qualifies.
    /// </summary>
    public CoverageSummary[] WithItems { get; }
  }
  /// <summary>
  /// Every value is computed once in the constructor and the properties have no setters, so a
  /// summary reflects the calculator's state at construction.
  /// </summary>
  public class CoverageSummary {
    public CoverageSummary(System.Globalization.CultureInfo cultureInfo, CoverageSummariesCalculator calculator,
        EstData estData, ICoverageDoc coverage) {

      var coverageId = coverage.ID;
      // These four raw amounts are held because each one feeds both a formatted string and a Have
      // flag below.
      var depreciation = calculator.DepreciationForCoverage(coverageId);
      var nonRecoverableDepreciation = calculator.NonRecoverableDepreciationForCoverage(coverageId);
      var depreciationTotal = calculator.DepreciationTotalForCoverage(coverageId);
      var pwi = calculator.PWIForCoverage(coverageId);

      ActualCashValue = calculator.ACVForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      // ACV is fetched a second time for the currency format: 1234.5 shows as 1,234.50 above and
      // $1,234.50 here under en-US.
      ActualCashValueWithSymbol = calculator.ACVForCoverage(coverageId)
        .Map(amount => amount.ToString("C2", cultureInfo));
      AnythingToRecover = calculator.AnythingToRecoverForCoverage(coverageId);
      CoverageName = coverage.Name;
      Deductions = MakeDeductions(cultureInfo, calculator.DeductionsCalculator, coverageId);
      DepreciationTotal = depreciationTotal
        .Map(amount => amount.ToString("N2", cultureInfo));
      // Unlike the other depreciation figures, this one carries the currency symbol.
      DepreciationYouCanRecover = calculator.DepreciationYouCanRecoverForCoverage(coverageId)
        .Map(amount => amount.ToString("C2", cultureInfo));
      FactoredACV = calculator.FactoredACVForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      FactoringDeduction = calculator.FactorDeductionForCoverage(coverageId)
        .Map(amount => amount.ToString("N2", cultureInfo));
      // The Have flags test strictly greater than zero, so a negative amount counts as absent.
      // Overhead and profit use != 0 instead.
      HaveDepreciation = depreciationTotal > 0;
      HaveFactoring = calculator.AnyFactoringForCoverage(coverageId);
      HaveNonRecoverable = nonRecoverableDepreciation > 0;
      HavePWI = pwi > 0;
      HaveRecoverable = depreciation > 0;
      NetClaim = calculator.NetClaimForCoverage(coverageId)
        .Map(amount => amount.ToString("C2", cultureInfo));
      // Labels are fixed English strings and do not depend on the culture.
      NetClaimLabel = "Net Claim";
      NetClaimWithRecovery = calculator.NetClaimWithRecoveryForCoverage(coverageId)
        .Map(amount => amount.ToString("C2", cultureInfo));
      NetWithRecoveryLabel = "Net Claim if Amounts are Recovered";
      // Depreciation amounts are negated for display as reductions, so a non-recoverable amount of
      // 120.5 shows as -120.50 under en-US.
      NonRecoverableDepreciation = (-(nonRecoverableDepreciation))
        .Map(amount => amount.ToString("N2", cultureInfo));
      // Paid-when-incurred keeps its sign.
      PaidWhenIncurred = (pwi)
        .Map(amount => amount.ToString("N2", cultureInfo));
      RecoverableDepreciation = (-(depreciation))
        .Map(amount => amount.ToString("N2", cultureInfo));
      // Uses a separate depreciation calculator from Deductions, so the two lists hold different
      // rows.
      RecoverableDepreciationDeductions =
        MakeDepreciationDeductions(cultureInfo, calculator.DepreciationDeductionsCalculator, coverageId);
      // Gets the same calculator, data and coverage, so the replacement-cost figures line up with
      // this summary's.
      ReplacementCostValues = new CoverageReplacementCostValues(cultureInfo, calculator, estData, coverage);
    }

    public string ActualCashValue { get; }
    public string ActualCashValueWithSymbol { get; }
    public bool AnythingToRecover { get; }
    public string CoverageName { get; }
    public CoverageReplacementCostValues ReplacementCostValues { get; }
    public Deduction[] Deductions { get; }
    public string DepreciationTotal { get; }
    public string DepreciationYouCanRecover { get; }
    public string FactoredACV { get; }
    public string FactoringDeduction { get; }
    public bool HaveDepreciation { get; }
    public bool HaveFactoring { get; }
    public bool HaveNonRecoverable { get; }
    public bool HavePWI { get; }
    public bool HaveRecoverable { get; }
    public string NetClaim { get; }
    public string NetClaimLabel { get; }
    public string NetClaimWithRecovery { get; }
    public string NetWithRecoveryLabel { get; }
    public string NonRecoverableDepreciation { get; }
    public string PaidWhenIncurred { get; }
    public string RecoverableDepreciation { get; }
    public Deduction[] RecoverableDepreciationDeductions { get; }

    /// <summary>
    /// Lists up to six rows in fixed order. Each calculator amount is negated, so a deductible of
    /// 500 becomes -500. Rows whose result is exactly 0.0 are dropped before text is set, so an
    /// empty array means no deduction applies.
    /// </summary>
    Deduction[] MakeDeductions(System.Globalization.CultureInfo cultureInfo, CoverageDeductionsCalculator deductionsCalculator,
        int coverageId) {
      var deductions = new[] {
        new Deduction {
          DeductionDescription = "Less Deductible",
          DeductionAmountAdjusted = -(deductionsCalculator.DeductibleAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Amount Over Limit(s)",
          DeductionAmountAdjusted = -(deductionsCalculator.OverLimitsAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Salvage Retention",
          DeductionAmountAdjusted = -(deductionsCalculator.SalvageRetentionAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Direct Replacement",
          DeductionAmountAdjusted = -(deductionsCalculator.ReplacementServiceTotalForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Insured's Amount Owed for Replacement",
          DeductionAmountAdjusted = -(deductionsCalculator.ReplacementServiceTotalOwedByInsuredForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Prior Payments",
          DeductionAmountAdjusted = -(deductionsCalculator.PriorPaymentsAdjustedForCoverage(coverageId))
        }
      }
        .Where(deduction => deduction.DeductionAmountAdjusted != 0.0)
        .ToArray();
      SetDeductionText(cultureInfo, deductions);
      return deductions;
    }

    /// <summary>
    /// Follows the MakeDeductions pattern for depreciation rows. The first four amounts are
    /// negated, while residual salvage and residual prior payments are used exactly as the
    /// calculator returns them. Rows equal to 0.0 are dropped.
    /// </summary>
    Deduction[] MakeDepreciationDeductions(System.Globalization.CultureInfo cultureInfo,
        DepreciationDeductionsCalculator deductionsCalculator, int coverageId) {
      var deductions = new[] {
        new Deduction {
          DeductionDescription = "Less Non-Recoverable Depreciation",
          DeductionAmountAdjusted = -(deductionsCalculator.NonRecoverableDepreciationForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Insurance to Value",
          DeductionAmountAdjusted = -(deductionsCalculator.CoinsuranceAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Residual Deductible",
          DeductionAmountAdjusted = -(deductionsCalculator.ResidualDeductibleAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Residual Amount Over Limit(s)",
          DeductionAmountAdjusted = -(deductionsCalculator.ResidualOverLimitsAdjustedForCoverage(coverageId))
        },
        new Deduction {
          DeductionDescription = "Less Residual Salvage Retention",
          DeductionAmountAdjusted = deductionsCalculator.ResidualSalvageAdjustedForCoverage(coverageId)
        },
        new Deduction {
          DeductionDescription = "Less Residual Prior Payments",
          DeductionAmountAdjusted = deductionsCalculator.ResidualPriorPaymentsAdjustedForCoverage(coverageId)
        }
      }
        .Where(deduction => deduction.DeductionAmountAdjusted != 0.0)
        .ToArray();
      SetDeductionText(cultureInfo, deductions);
      return deductions;
    }

    /// <summary>
    /// Fills in the text on the already filtered rows in place, so the returned arrays hold the
    /// same Deduction objects.
    /// </summary>
    void SetDeductionText(System.Globalization.CultureInfo cultureInfo, IEnumerable<Deduction> deductions) {
      foreach (var deduction in deductions) {
        deduction.DeductionAmountAdjustedText = deduction.DeductionAmountAdjusted.ToString("N2", cultureInfo);
      }
    }
  }
  /// <summary>
  /// Mutable row: the description and signed amount are set first, and SetDeductionText fills
  /// DeductionAmountAdjustedText afterwards.
  /// </summary>
  public class Deduction {
    public string DeductionDescription { get; set; }
    public string FullDeductionDescription { get; set; }
    public double DeductionAmountAdjusted { get; set; }
    public string DeductionAmountAdjustedText { get; set; }
  }
}
