/*
 * Seventeen stone colors from D to M with Description strings. The combined members EF through KL
 * sit between the two letters they join, while D and E, and L and M, have none between them. D is
 * 0 and M is 16.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum StoneColor {
		[Description("DIAMOND_COLOR_D")]
		D,
		[Description("DIAMOND_COLOR_E")]
		E,
		[Description("DIAMOND_COLOR_E_OR_F")]
		EF,
		[Description("DIAMOND_COLOR_F")]
		F,
		[Description("DIAMOND_COLOR_F_OR_G")]
		FG,
		[Description("DIAMOND_COLOR_G")]
		G,
		[Description("DIAMOND_COLOR_G_OR_H")]
		GH,
		[Description("DIAMOND_COLOR_H")]
		H,
		[Description("DIAMOND_COLOR_H_OR_I")]
		HI,
		[Description("DIAMOND_COLOR_I")]
		I,
		[Description("DIAMOND_COLOR_I_OR_J")]
		IJ,
		[Description("DIAMOND_COLOR_J")]
		J,
		[Description("DIAMOND_COLOR_J_OR_K")]
		JK,
		[Description("DIAMOND_COLOR_K")]
		K,
		[Description("DIAMOND_COLOR_K_OR_L")]
		KL,
		[Description("DIAMOND_COLOR_L")]
		L,
		[Description("DIAMOND_COLOR_M")]
		M,
	}
}
