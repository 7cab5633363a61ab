/*
 * Exposes claim amounts per bucket as read-only values while Total is write-only.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAmountsDoc
    {
        double APS { get; }
        double Building { get; }
        double Contents { get; }
        double Other { get; }
        double Total { set; }
    }
}
