namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// SubTotal = 1, and the members after it follow on implicitly up to LINRoom = 14.
	/// </summary>
	public enum QRDataResultType 
	{
		None = 0,
		SubTotal = 1,
		BSC,
		SalesTax,
		Overhead,
		Profit,
		Overwrites,
		Underwrites,
		Changes,
		OrigEstTotal,
		Error,
		LIN,
		LINItem,
		LINCat,
		LINRoom
	}
}
