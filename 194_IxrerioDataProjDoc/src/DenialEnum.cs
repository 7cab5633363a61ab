using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Unknown = 0 is the value of an unset field.
	/// </summary>
	public enum DenialEnum
	{
		Unknown = 0,
		CoveredLoss = 1,
		PartialDenial = 2,
		Denial = 3,
		LetterNeeded = 4,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		NonDenialLetter = 5,
		NotDenied = 6,
		PartialCoverage = 7,
		PartialDenialLetter = 8,
	}
}
