/*
 * Grades stone quality in three tiers, Low = 0 through High = 2, each tagged with a Description
 * key.
 */
namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public enum StoneQuality
    {
        [Model.Jewelry.Description("LOW_COLON_DISCOUNT_OR_CHAIN_STORES")]
        Low,
        [Model.Jewelry.Description("MEDIUM_COLON_MALL_OR_INDEPENDENT_JEWELERS")]
        Mid,
        [Model.Jewelry.Description("HIGH_COLON_ELITE_OR_CUSTOM_JEWELERS")]
        High
    }
}
