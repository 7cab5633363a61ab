/*
 * Declares the ordered comparison steps and the option flags that tune a comparison.
 */
using System;

namespace Jalterel.Core.Project.Comparison {
  public enum EstimateComparisonStep {
    /// <summary>
    /// Only Proj1 is numbered; the rest follow implicitly, so Proj2 is 1 and Comparing is 6.
    /// </summary>
    Proj1 = 0,

    Proj2,

    Coverages,
    Admin,
    Groups,
    Items,
    Comparing,
  }

  /// <summary>
  /// Each flag is a distinct power of two; Modification with GatherTaxComparisonInfo gives 1 | 32 =
  /// 33.
  /// </summary>
  [Flags]
  public enum EstimateComparisonFlags {
    None = 0,

    Modification = 1,

    CheckPlusToAmpersandChanges = 2,

    ItemIDMatchIsAlwaysPositive = 4,

    GatherSubroomComparisonInfo = 8,

    GatherIndividualBscComparisonInfo = 16,

    GatherTaxComparisonInfo = 32,

    GatherCategoryComparisonInfo = 64,

    GatherAdditionalChargesInfo = 128,
  }
}
