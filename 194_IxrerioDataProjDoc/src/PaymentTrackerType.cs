namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// ByCategory = 0 is the default grouping.
	/// </summary>
	public enum PaymentTrackerType
	{
		ByCategory = 0,
		ByRoom = 1
    }
}
