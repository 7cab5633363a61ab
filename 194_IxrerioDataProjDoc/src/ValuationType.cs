namespace Ixrerio.Data.ProjDoc
{
	public enum ValuationType
	{
		/// <summary>
		/// Unknown is -1, so a default value is Residential.
		/// </summary>
		Unknown = -1,
		Residential = 0,
		Commercial = 1,
		Agricultural = 2,
		CondoBareWallsIn = 3,
		CondoAsBuilt	 = 4,
		ManufacturedHome = 5 
	}
}
