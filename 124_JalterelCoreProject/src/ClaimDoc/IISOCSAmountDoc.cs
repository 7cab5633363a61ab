/*
 * Amounts split into building, contents, other, stock and use.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IISOCSAmountDoc
    {
        double Building { get; set; }
        double Contents { get; set; }
        double Other { get; set; }
        double Stock { get; set; }
        double Use { get; set; }
    }
}
