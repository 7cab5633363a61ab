/*
 * Overhead reason codes in the 3000 block; zero matches no member.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QROverHeadReasonType
	{
		OverheadModification = 3000,
		EstimateChanges = 3001
    }
}
