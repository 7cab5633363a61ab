namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// LumpSum = 0 is the default salvage option.
	/// </summary>
	public enum SalvageOptionEnum
	{
		LumpSum = 0,
		LineItemsSum = 1
	}
}
