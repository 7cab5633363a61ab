using Core.Busi;
using Core.Data;
using Core.Data.XactNet;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
    public enum AdminContactType
    {
        /// <summary>
        /// None is -1, so ClaimRep is 0 and Claimant is 5.
        /// </summary>
        None = -1,
        ClaimRep,
        Reference,
        Agent,
        Contractor,
        Estimator,
        Claimant,
        // Named by 281 (Shared), which no version of the enum held; added at the end, no number moved.
        Owner,
        Other,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Agency,
        Carpenter,
        CarpenterCompany,
        ClaimAsserted,
        Dummy,
        HomeownerCompany,
        InsuranceRep,
        OtherCompany,
        SalesRep,
    }

    public enum DateType
    {
        /// <summary>
        /// None is -1, so DateContacted is 0 and DateProjectedStart is 10.
        /// </summary>
        None = -1,
        DateContacted,
        DateEntered,
        DateOfLoss,
        DateAssigned,
        DateReceived, 
        DateProjectCompleted,
        DateInspected,
        DateJobCompleted,
        DateContentsCompleted,
        DateProjectedComplete,
        DateProjectedStart
    }
}
