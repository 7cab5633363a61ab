using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	/// <summary>
	/// DWT is one of two weight units. Its Description key is DIAMOND_WEIGHT_ABBREVIATION.
	/// </summary>
	public enum JewelryWeightUnit {
		[Description("GRAM_ABBREVIATION")]
		Gram,
		[Description("DIAMOND_WEIGHT_ABBREVIATION")]
		DWT,
		// Named by JewelryWeight (the default unit), which no version of the enum held; added at the end, no number moved. The tree holds no RS key for its abbreviation.
		Ounces,
	}
}
