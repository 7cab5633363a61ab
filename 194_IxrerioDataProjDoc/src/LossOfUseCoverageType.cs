using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Implicit numbering from zero: ALE = 0. Reordering changes the values.
	/// </summary>
	public enum LossOfUseCoverageType
	{
		ALE,
		FairRental,
		CivilAuthority
    }
}
