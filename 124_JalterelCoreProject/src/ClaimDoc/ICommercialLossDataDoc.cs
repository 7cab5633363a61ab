/*
 * Commercial loss data as six fixed numbered items plus loss of use, all of the same loss data
 * shape.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICommercialLossDataDoc
    {
        ILossDataDoc Item1 { get; }
        ILossDataDoc Item2 { get; }
        ILossDataDoc Item3 { get; }
        ILossDataDoc Item4 { get; }
        ILossDataDoc Item5 { get; }
        ILossDataDoc Item6 { get; }
        ILossDataDoc LossOfUse { get; }
    }
}
