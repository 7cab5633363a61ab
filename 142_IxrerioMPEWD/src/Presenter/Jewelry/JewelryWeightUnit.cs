using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	/// <summary>
	/// DWT is one of two weight units. Its Description key is DIAMOND_WEIGHT_ABBREVIATION.
	/// </summary>
	public enum JewelryWeightUnit {
		[Description("GRAM_ABBREVIATION")]
		Gram,
		[Description("DIAMOND_WEIGHT_ABBREVIATION")]
		DWT
	}
}
