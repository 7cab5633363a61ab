/*
 * BSC reason codes start at 1000; a zero value matches no member.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QRBSCReasonType
	{
		BSCModification = 1000,
		EstimateChanges = 1001
    }
}
