namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Carpet = 0, so an unset value reads as Carpet.
	/// </summary>
	public enum LANNERAItemSampleType
	{
		Carpet = 0,
		CarpetPad = 1,
		Vinyl = 2,
		Laminate = 3,
		Wood = 4,
		Underlayment = 5,
		Siding = 6,
		Tile = 7
    }
}
