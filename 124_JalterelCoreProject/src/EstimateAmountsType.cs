/*
 * Lists estimate-amount modes; Unknown is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum EstimateAmountsType
    {
        Unknown,
        None,
        All,
        AllExceptCompQty,
        CatTAM,       
        MILCatPhaseCatTAM,
        PhaseSumCatTAM,
    }
}
