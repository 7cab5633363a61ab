namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
	/// <summary>
	/// Valuation EldaVio Schedule Percentages and Quantities Type enum.
	/// </summary>
	public enum EldaVioScheduleType
	{
		/// <summary>
		/// Overhead and Profit type.
		/// </summary>
		OverheadAndProfit,
		/// <summary>
		/// Permits type.
		/// </summary>
		Permits,
		/// <summary>
		/// Architect Fees type.
		/// </summary>
		ArchitectFees
	}
}
