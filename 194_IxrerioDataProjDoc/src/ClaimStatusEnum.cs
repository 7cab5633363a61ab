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
		SupplierAppointed = 5
    }
}
