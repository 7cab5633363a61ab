/*
 * Nineteen stone clarity choices from IF to I3, each tagged with a Description string. From VVS2
 * on, a combined member such as VS1VS2 sits between the two single grades it joins, while IF, VVS1
 * and VVS2 have no combined member between them. Values are implicit, so IF is 0 and I3 is 18.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum StoneClarity {
		[Description("JEWELRY_STONE_CLARITY_IF")]
		IF,
		[Description("JEWELRY_STONE_CLARITY_VVS1")]
		VVS1,
		[Description("JEWELRY_STONE_CLARITY_VVS2")]
		VVS2,
		[Description("JEWELRY_STONE_CLARITY_VVS2_OR_VS1")]
		VVS2VS1,
		[Description("JEWELRY_STONE_CLARITY_VS1")]
		VS1,
		[Description("JEWELRY_STONE_CLARITY_VS1_OR_VS2")]
		VS1VS2,
		[Description("JEWELRY_STONE_CLARITY_VS2")]
		VS2,
		[Description("JEWELRY_STONE_CLARITY_VS2_OR_SI1")]
		VS2SI1,
		[Description("JEWELRY_STONE_CLARITY_SI1")]
		SI1,
		[Description("JEWELRY_STONE_CLARITY_SI1_OR_SI2")]
		SI1SI2,
		[Description("JEWELRY_STONE_CLARITY_SI2")]
		SI2,
		[Description("JEWELRY_STONE_CLARITY_SI2_OR_SI3")]
		SI2SI3,
		[Description("JEWELRY_STONE_CLARITY_SI3")]
		SI3,
		[Description("JEWELRY_STONE_CLARITY_SI3_OR_I1")]
		SI3I1,
		[Description("JEWELRY_STONE_CLARITY_I1")]
		I1,
		[Description("JEWELRY_STONE_CLARITY_I1_OR_I2")]
		I1I2,
		[Description("JEWELRY_STONE_CLARITY_I2")]
		I2,
		[Description("JEWELRY_STONE_CLARITY_I2_OR_I3")]
		I2I3,
		[Description("JEWELRY_STONE_CLARITY_I3")]
		I3
	}
}
