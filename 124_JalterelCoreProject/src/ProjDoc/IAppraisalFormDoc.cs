/*
 * Appraisal form answers: a reference, enum choices for claim validity and its refer or valid
 * sub-options, the settlement method, whether asbestos testing is needed and the inspection type,
 * plus free text for cause of damage and notes.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface IAppraisalFormDoc
    {        
        string Reference { get; set; }
        ClaimValidityEnum ClaimValidity { get; set; }
        ClaimValidityReferOptionsEnum ClaimValidityReferOptions { get; set; }
        ClaimValidityValidOptionsEnum ClaimValidityValidOptions { get; set; }
        MethodOfSettlementEnum MethodOfSettlement { get; set; }
        YesNoEnum TestForAsbestosRequired { get; set; }
        InspectionTypeEnum InspectionType { get; set; }
        string CauseOfDamage { get; set; }
        string Notes { get; set; }
    }
}
