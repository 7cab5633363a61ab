namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// LumpSum = 0 is the default salvage option.
	/// </summary>
	public enum SalvageOptionEnum
	{
		LumpSum = 0,
		LineItemsSum = 1,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		AUTO = 2,
		SalvageSharesCost = 3,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		RefundUpg = 4,
	}
}
