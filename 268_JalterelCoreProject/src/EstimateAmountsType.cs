/*
 * Which estimate amounts apply; Unknown is explicitly zero and None one.
 */
namespace Jalterel.Core.Project
{
    public enum EstimateAmountsType
    {
        Unknown = 0,
        None,
        All,
        AllExceptCompQty,
        CatTAM,
        MILCatPhaseCatTAM,
        PhaseSumCatTAM,
    }
}
