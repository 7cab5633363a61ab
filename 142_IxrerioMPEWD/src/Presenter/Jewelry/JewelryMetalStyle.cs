/*
 * Six metal styles, each tagged with a Description string; _4Prong is zero.
 */
using Ixrerio.MP.EWD.Model.Jewelry;
namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum JewelryMetalStyle {
		/// <summary>
		/// The leading underscore lets the name start with a digit, which a C# identifier cannot.
		/// </summary>
		[Description("PRONG_STYLE_4_PRONG")]
		_4Prong,
		[Description("PRONG_STYLE_6_PRONG")]
		_6Prong,
		[Description("PRONG_STYLE_BEZEL")]
		Bezel,
		[Description("PRONG_STYLE_LEVER_BACK")]
		LeverBack,
		[Description("PRONG_STYLE_PLAIN_OR_HOOP")]
		PlainHoop,
		[Description("PRONG_STYLE_STANDARD")]
		Standard
	}
}
