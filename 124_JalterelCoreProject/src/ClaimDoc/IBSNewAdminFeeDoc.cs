/*
 * An admin fee choice that combines a percent fee and a flat rate; PercentChecked and IsChecked
 * are separate flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSNewAdminFeeDoc
    {
        IBSAdminFeeDoc PercentFee { get; }
        IBSFlatRateDoc FlatRate { get; }
        bool PercentChecked { get; set; }
        bool IsChecked { get; set; }
    }
}
