/*
 * Extends the amount row with two more settable amounts, ALE and FRV.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAmountsExDoc : IAmountsDoc
    {
        double ALE { get; set; }
        double FRV { get; set; }
    }
}
