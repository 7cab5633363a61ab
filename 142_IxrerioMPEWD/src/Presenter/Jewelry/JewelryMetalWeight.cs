/*
 * Three metal weights tagged with Description strings; Light is zero and Standard one.
 */
using Ixrerio.MP.EWD.Model.Jewelry;
namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelryMetalWeight {
		[Description("METAL_WEIGHT_LIGHT")]
		Light,
		[Description("METAL_WEIGHT_STANDARD")]
		Standard,
		[Description("METAL_WEIGHT_HEAVY")]
		Heavy
	}
}
