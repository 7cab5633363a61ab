namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Pricelist category item distribution tree node categories.
	/// </summary>
	internal enum CatDist
	{
		Labor,
		Material,
		Equipment,
		MarketCond
	}
}
