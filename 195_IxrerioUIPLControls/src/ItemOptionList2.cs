namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Names the price-list item screen gives the sketch option tools: PL_ITEMS_TABLE stands for the price list's own
	/// item table, passed where an estimate line would give its unit and activity (none here, so no unit default and
	/// no option left out for an activity).
	/// </summary>
	static class ItemOptionList2
	{
		public const string PL_ITEMS_TABLE = "";
	}
}
