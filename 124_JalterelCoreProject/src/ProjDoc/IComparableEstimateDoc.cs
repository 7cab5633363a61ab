/*
 * A named comparable estimate and its amount.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IComparableEstimateDoc
    {
        string Name { get; set; }
        double Amount { get; set; }
    }
}
