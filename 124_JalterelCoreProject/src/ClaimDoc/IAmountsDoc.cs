/*
 * Holds one row of money amounts split by category, plus a Total that is its own settable value
 * and is not derived here.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAmountsDoc
    {
        double APS { get; set; }
        double Building { get; set; }
        double Contents { get; set; }
        double Other { get; set; }
        double Comm1 { get; set; }
        double Comm2 { get; set; }
        double Comm3 { get; set; }
        double Comm4 { get; set; }
        double CommOther { get; set; }
        double Total { get; set; }
    }
}
