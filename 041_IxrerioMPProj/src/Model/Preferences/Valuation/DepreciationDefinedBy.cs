namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
	/// <summary>
	/// Depreciation Defined By enum.
	/// </summary>
	public enum DepreciationDefinedBy
	{
		/// <summary>
		/// Effective Age.
		/// </summary>
		EffectiveAge,
		/// <summary>
		/// Condition.
		/// </summary>
		Condition
	}
}
