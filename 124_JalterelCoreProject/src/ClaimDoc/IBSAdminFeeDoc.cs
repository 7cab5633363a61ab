/*
 * An admin fee billing line with a checkbox, a taxable flag, a base amount and a percent.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSAdminFeeDoc
    {
        double BillingAmount { get; set; }
        bool IsChecked { get; set; }
        bool IsTaxable { get; set; }
        double Percent { get; set; }
    }
}
