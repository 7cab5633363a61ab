using System;
using System.Linq;
using Core.Data;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Busi.Inspections
{
  public class DeductibleReductionAmount : ViolationCreatorBase
  {
    #region Fields (1)

    private const string RULE_DRA_APPLIED_TO_ALL_COVERAGES = "INSPECT_DRA_APPLIED_TO_ALL_COVERAGES";
    private const string RULE_DRA_OVER_MAXIMUM = "INSPECT_DRA_OVER_MAXIMUM";
    private const string RULE_DRA_POLICY_OVER_LIMITS = "INSPECT_DRA_POLICY_OVER_LIMITS";
    private const string RULE_DRA_UTILIZED = "INSPECT_DRA_UTILIZED";

    #endregion Fields

    #region Methods (4)

    // Internal Methods (4)

    internal static bool DraNotAppliedToAllCoverages(bool appliedToAllCoverages)
    {
      return !appliedToAllCoverages;
    }

    internal static bool DraFlagIfUtilized(double deductCredit)
    {
      // CompareDoubles is used so that values within tolerance of zero do not count as a credit.
      return SysMath.CompareDoubles(deductCredit, 0.0) > 0;
    }

    internal static bool DraOverMaximumLimit(double deductCredit)
    {
      // The maximum is 500: a credit of 500.00 passes and 500.01 is flagged.
      return SysMath.CompareDoubles(deductCredit, 500.0) > 0;
    }

    internal static bool DraFlagIfPolicyOverLimits(bool overLimit, double deductCredit)
    {
      // Flags only when the policy is over its limits and a credit was actually given.
      return overLimit && SysMath.CompareDoubles(deductCredit, 0.0) > 0;
    }

    internal static bool IsAvailOverrideActive(Func<AvailableEnum, bool> isAvail, bool showDedCreditUIAttribute)
    {
      /*
       * 515:By default you will see the screen, this eliminates it from displaying unless in regular mode. We still want to evaluate
       * Enhanced DRA rule so we do this in case the user selects a regulated state.
       */
      return isAvail(AvailableEnum.XaEnhancedDraRegulated) && showDedCreditUIAttribute;
    }    

    #endregion Methods
  }
}
