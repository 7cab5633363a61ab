/*
 * An ACV proof of loss variant that adds a loss type, a prior visit flag and single building,
 * contents, deductible, depreciation and repair figures.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IEvvezoACVProofOfLossDoc : IAcvProofOfLossDoc, IProofOfLossDoc
    {
        string LossType { get; set; }
        bool VisitedBefore { get; set; }
        double BuildingACV { get; set; }
        double ContentsACV { get; set; }
        double Deductibles { get; set; }
        double Depreciation { get; set; }
        double RepairCost { get; set; }
    }
}
