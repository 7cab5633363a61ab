namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Controls unit cost replacements from new price list(s).
	/// </summary>
	public enum KeepUnitPrices
	{
		/// <summary>
		/// Unit prices have not been set yet.
		/// </summary>
		NotSet,

		/// <summary>
		/// Existing cost prices are kept when costs exist for the item.
		/// </summary>
		KeepPrices,

		/// <summary>
		/// Where duplicate items exist, cost prices are replaced with the newer cost prices.
		/// </summary>
		ChangePrices
	}
}
