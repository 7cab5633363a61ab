/*
 * Declares BscApplyType, four states, one of which folds the value into unit costs.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public enum BscApplyType 
    {
        NotApplicable, DoNotApply, FactorIntoUnitCosts, Yes
    }
}
