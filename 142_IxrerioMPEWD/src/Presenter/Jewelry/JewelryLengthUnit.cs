/*
 * One length unit, Inch, with value zero, tagged with a Description string.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelryLengthUnit {
		[Description("INCH_ABBREVIATION")]
		Inch
	}
}
