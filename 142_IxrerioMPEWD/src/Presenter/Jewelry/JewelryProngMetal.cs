/*
 * Seven prong metal choices tagged with Description strings. Same is zero, the default; the rest
 * pair four- and six-prong variants of 14K white gold, 18K white gold and platinum.
 */
using Ixrerio.MP.EWD.Model.Jewelry;
namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelryProngMetal {
		[Description("PRONG_METAL_SAME")]
		Same,
		[Description("PRONG_METAL_4_PRONG_WHITE_GOLD_14K")]
		_4ProngWhiteGold14K,
		[Description("PRONG_METAL_6_PRONG_WHITE_GOLD_14K")]
		_6ProngWhiteGold14K,
		[Description("PRONG_METAL_4_PRONG_WHITE_GOLD_18K")]
		_4ProngWhiteGold18K,
		[Description("PRONG_METAL_6_PRONG_WHITE_GOLD_18K")]
		_6ProngWhiteGold18K,
		[Description("PRONG_METAL_4_PRONG_PLATINUM")]
		_4ProngPlatinum,
		[Description("PRONG_METAL_6_PRONG_PLATINUM")]
		_6ProngPlatinum
	}
}
