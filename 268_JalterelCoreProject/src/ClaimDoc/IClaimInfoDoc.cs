/*
 * Exposes whether the loss recap updates automatically and the final report doc.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IClaimInfoDoc
    {
        bool AutoUpdateLossRecap { get; }
        IFinalRptDoc FinalRpt { get; }
    }
}
