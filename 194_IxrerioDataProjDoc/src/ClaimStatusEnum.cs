using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// None = 0 is the default for an unset claim status.
	/// </summary>
	public enum ClaimStatusEnum
	{
		None = 0,
		Repudiated = 1,
		CashSettled = 2,
		Withdrawn = 3,
		ClaimUnderPolicyExcess = 4,
		SupplierAppointed = 5,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		InAppeal = 6,
		InAppraisal = 7,
		InDispute = 8,
		InLitigation = 9,
		InSuit = 10,
		Policy = 11,
    }
}
