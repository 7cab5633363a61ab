namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Implicit values: DateRange = 1, PastDays = 2.
	/// </summary>
	public enum ProjFilterDateTypeEnum
	{
		AllDates = 0,
		DateRange,
		PastDays
    }
}
