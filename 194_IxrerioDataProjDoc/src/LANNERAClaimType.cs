namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Water = 0, so an unset value reads as Water.
	/// </summary>
	public enum LANNERAClaimType
	{
		Water = 0,
		Fire = 1,
		Cat = 2,
		Other = 3
    }
}
