/*
 * Two genders, each tagged with a Description string; Male is zero.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum GenteelGender {
		[Description("POSSESSIVE_MENS")]
		Male,
		[Description("POSSESSIVE_LADIES")]
		Female
	}
}
