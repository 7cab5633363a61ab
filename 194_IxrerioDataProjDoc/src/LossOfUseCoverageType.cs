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
		CivilAuthority,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		RentalIncome = 3,
    }
}
