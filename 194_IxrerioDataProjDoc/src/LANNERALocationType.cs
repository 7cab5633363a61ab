namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Residential = 0, so an unset value reads as Residential.
	/// </summary>
	public enum LANNERALocationType
	{
		Residential = 0,
		Commercial = 1,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Work = 2,
    }
}
