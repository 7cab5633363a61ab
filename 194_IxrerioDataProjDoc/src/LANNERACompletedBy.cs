/*
 * Adjuster is zero, so an unset value reads as Adjuster.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum LANNERACompletedBy
	{
		Adjuster = 0,
		ThirdParty = 1,
		Other = 2
    }
}
