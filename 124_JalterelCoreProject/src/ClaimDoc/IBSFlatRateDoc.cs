/*
 * A flat fee billing line with checked and taxable flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSFlatRateDoc
    {
        bool IsChecked { get; set; }
        double Fee { get; set; }
        bool IsTaxable { get; set; }
    }
}
