/*
 * The base hourly billing line: hours, rate and checked and taxable flags, extended by the fee
 * schedule and T and E lines.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSServicesDoc
    {
        double Hours { get; set; }
        bool IsChecked { get; set; }
        double Rate { get; set; }
        bool IsTaxable { get; set; }
    }
}
