/*
 * Homeowner loss data as six fixed entries of one shape: building, APS, UPP, two others and loss
 * of use.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IHomeownerLossDataDoc
    {
        ILossDataDoc BldgInfo { get; }
        ILossDataDoc APSInfo { get; }
        ILossDataDoc UPPInfo { get; }
        ILossDataDoc Other1 { get; }
        ILossDataDoc Other2 { get; }
        ILossDataDoc LossOfUse { get; }
    }
}
