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
		Other = 3,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Construction = 4,
		Misc = 5,
		Service = 6,
    }
}
