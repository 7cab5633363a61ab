namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Residential = 0, so an unset value reads as Residential.
	/// </summary>
	public enum LANNERALocationType
	{
		Residential = 0,
		Commercial = 1
    }
}
