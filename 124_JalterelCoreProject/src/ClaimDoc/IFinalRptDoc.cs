/*
 * Final report data: coverage value chains for building and contents at main and unit level,
 * attached documents, exclusions, other insurance, prior losses and alterations, plus RC
 * qualification, claim totals and dates.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IFinalRptDoc
	{
        IAlterationsDoc Alterations { get; }
        /// <summary>
        /// BldgMain, BldgUnit, CntsMain and CntsUnit all share the ICovValueDoc shape, so one
        /// routine can handle all four.
        /// </summary>
        ICovValueDoc BldgMain { get; }
        ICovValueDoc BldgUnit { get; }
        string Cause { get; set; }
        IOldCertificationDoc OldCertification { get; }
        ICovValueDoc CntsMain { get; }
        ICovValueDoc CntsUnit { get; }
        DateTime DateConstructed { get; set; }
        IDocumentsDoc Documents { get; }
        IExcludedDoc Excluded { get; }
        double MainBuildingRCV { get; set; }
        IOtherInsuranceDoc OtherInsurance { get; }
        ILossesDoc PriorLosses { get; }
        YesNoNaEnum QualifiesForRC { get; set; }
        double RCClaim { get; set; }
        DateTime ReportDate { get; set; }
        DateTime InsuredAtPremiseDate { get; set; }
        double TotalBuildingClaim { get; set; }
        DurationEnum Uninhabitable { get; set; }
    }
}
