/*
 * Declares four BSC apply choices; with no explicit values, they number 0 through 3.
 */
namespace Jalterel.Core.Project.Busi
{
    public enum BscApplyType
    {
        NotApplicable,
        DoNotApply,
        FactorIntoUnitCosts,
        Yes
    }
}
