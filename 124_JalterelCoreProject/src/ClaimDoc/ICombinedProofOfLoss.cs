/*
 * The combined proof of loss: base proof data plus state, county, a notary flag and read-only ACV,
 * RCV and ICC parts.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICombinedProofOfLoss : IProofOfLossDoc
    {
        string State { get; set; }
        string County { get; set; }
        bool Notary { get; set; }
        ICombinedACV_POL ACVProofOfLoss { get; }
        ICombinedRCV_POL RCVProofOfLoss { get; }
        ICombinedICC_POL ICCProofOfLoss { get;}
    }
}
