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
		LetterNeeded = 4
	}
}
