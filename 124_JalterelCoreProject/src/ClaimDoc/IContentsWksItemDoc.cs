/*
 * A contents worksheet item that adds an age and a loss amount to the common item.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IContentsWksItemDoc : IWksItemDoc
    {
        int Age { get; set; }
        double LossOrDamage { get; set; }
    }
}
