/*
 * Fourteen setting metals tagged with Description strings: yellow gold then white gold at 10K, 14K
 * and 18K, the same six again as bezel variants, then Platinum and PlatinumBezel. Values are
 * implicit, so _10YellowGold is 0 and PlatinumBezel is 13.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelrySettingMetal {
		/// <summary>
		/// Names start with an underscore because a C# identifier cannot begin with a digit.
		/// </summary>
		[Description("JEWELRY_SETTING_YELLOW_GOLD_10K")]
		_10YellowGold,
		[Description("JEWELRY_SETTING_YELLOW_GOLD_14K")]
		_14YellowGold,
		[Description("JEWELRY_SETTING_YELLOW_GOLD_18K")]
		_18YellowGold,
		[Description("JEWELRY_SETTING_WHITE_GOLD_10K")]
		_10WhiteGold,
		[Description("JEWELRY_SETTING_WHITE_GOLD_14K")]
		_14WhiteGold,
		[Description("JEWELRY_SETTING_WHITE_GOLD_18K")]
		_18WhiteGold,
		[Description("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_10K")]
		_10YellowGoldBezel,
		[Description("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_14K")]
		_14YellowGoldBezel,
		[Description("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_18K")]
		_18YellowGoldBezel,
		[Description("JEWELRY_SETTING_WHITE_GOLD_BEZEL_10K")]
		_10WhiteGoldBezel,
		[Description("JEWELRY_SETTING_WHITE_GOLD_BEZEL_14K")]
		_14WhiteGoldBezel,
		[Description("JEWELRY_SETTING_WHITE_GOLD_BEZEL_18K")]
		_18WhiteGoldBezel,
		[Description("JEWELRY_SETTING_PLATINUM")]
		Platinum,
		[Description("JEWELRY_SETTING_PLATINUM_BEZEL")]
		PlatinumBezel
	}
}
