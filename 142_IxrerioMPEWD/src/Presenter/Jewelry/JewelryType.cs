/*
 * Sixteen jewelry types, each tagged with a Description string. Ten also carry an
 * AdditionalQuestion string, while AnniversaryBand, BraceletTennis, CocktailRing, EngagementRing,
 * GuardWrap and WomensRing carry none. Values are implicit from zero, so inserting a type
 * renumbers all those after it.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelryType {
		[Description("JEWELRY_ANNIVERSARY_BAND")]
		AnniversaryBand,
		/// <summary>
		/// BraceletStandard and Necklace share MetalWeightAndLength; BridalSet and MensRing share
		/// MetalWeight.
		/// </summary>
		[Description("JEWELRY_BRACELET__STANDARD_BANGLE")]
		[AdditionalQuestion("MetalWeightAndLength")]
		BraceletStandard,
		[Description("JEWELRY_BRACELET__TENNIS")]
		BraceletTennis,
		[Description("JEWELRY_BRIDAL_SET")]
		[AdditionalQuestion("MetalWeight")]
		BridalSet,
		[Description("JEWELRY_COCKTAIL_OR_FASHION_RING")]
		CocktailRing,
		[Description("JEWELRY_COMFORT_FIT")]
		[AdditionalQuestion("Gender")]
		ComfortFit,
		[Description("JEWELRY_EARRINGS")]
		[AdditionalQuestion("MetalStyle")]
		Earring,
		[Description("JEWELRY_ENGAGEMENT_RING")]
		EngagementRing,
		[Description("JEWELRY_GUARD_OR_WRAP")]
		GuardWrap,
		[Description("JEWELRY_MENS_RING")]
		[AdditionalQuestion("MetalWeight")]
		MensRing,
		[Description("JEWELRY_NECKLACE")]
		[AdditionalQuestion("MetalWeightAndLength")]
		Necklace,
		[Description("JEWELRY_PENDANT")]
		[AdditionalQuestion("MetalStyle")]
		Pendant,
		[Description("JEWELRY_RELIGIOUS_MEDALLION")]
		[AdditionalQuestion("MetalStyle")]
		Medallion,
		/// <summary>
		/// StonesOnly is the only member with the StoneSetting string.
		/// </summary>
		[Description("JEWELRY_STONES_ONLY")]
		[AdditionalQuestion("StoneSetting")]
		StonesOnly,
		[Description("JEWELRY_WEDDING_BAND")]
		[AdditionalQuestion("Gender")]
		WeddingBand,
		[Description("JEWELRY_WOMENS_RING")]
		WomensRing
	}
}
