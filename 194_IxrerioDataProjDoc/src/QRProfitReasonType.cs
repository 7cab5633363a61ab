/*
 * Profit reason codes in the 4000 block; zero matches no member.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QRProfitReasonType
	{
		ProfitModification = 4000,
		EstimateChanges = 4001
    }
}
