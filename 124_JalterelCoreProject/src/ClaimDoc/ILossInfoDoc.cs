/*
 * Groups loss information for a claim, mixing get-only IAmountsDoc sections with plain settable
 * values.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface ILossInfoDoc {
    /// <summary>
    /// The IAmountsDoc members are get-only, so callers change their figures through the returned
    /// object and cannot replace it; ALE, FRV and ProbableAmountLoss are single doubles instead.
    /// </summary>
    IAmountsDoc ACV { get; }

    IAmountsDoc ACVClaim { get; }

    IAmountsDoc Advances { get; }

    double ALE { get; set; }

    IAmountsDoc Depreciation { get; }

    string DescLossInfo { get; set; }

    IAmountsDoc EstimatedReplacementCost { get; }

    IAmountsDoc Excess { get; }

    double FRV { get; set; }

    IAmountsDoc Loss { get; }

    string PoliceReported { get; set; }

    double ProbableAmountLoss { get; set; }

    IAmountsDoc RCVClaim { get; }

    ReceivedByEnum ReceivedBy { get; set; }

    IAmountsDoc RecoverableDepreciation { get; }

    string ReferredBy { get; set; }

    string ReferredByPhone { get; set; }

    string ReferredByPhoneExt { get; set; }

    IAmountsDoc Removal { get; }

    IAmountsDoc Salvage { get; }
  }
}
