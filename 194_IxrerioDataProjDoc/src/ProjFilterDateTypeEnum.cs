namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Implicit values: DateRange = 1, PastDays = 2.
	/// </summary>
	public enum ProjFilterDateTypeEnum
	{
		AllDates = 0,
		DateRange,
		PastDays,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		None,
		LastChange
    }
}
