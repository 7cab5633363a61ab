namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
	/// <summary>
	/// Valuation Depreciation Type enum.
	/// </summary>
	public enum DepreciationType
	{
		/// <summary>
		/// Component Based.
		/// </summary>
		ComponentBased,
		/// <summary>
		/// Straight Line.
		/// </summary>
		StraightLine
	}
}
