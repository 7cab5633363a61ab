/*
 * Copies each appraisal form field from one document to another by direct assignment: reference,
 * claim validity settings, settlement method, asbestos test flag, inspection type, cause of damage
 * and notes.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class AppraisalFormDocExtensions
    {
        public static void CopyTo(this IAppraisalFormDoc source, IAppraisalFormDoc dest)
        {
            dest.Reference = source.Reference;
            dest.ClaimValidity = source.ClaimValidity;
            dest.ClaimValidityReferOptions = source.ClaimValidityReferOptions;
            dest.ClaimValidityValidOptions = source.ClaimValidityValidOptions;
            dest.MethodOfSettlement = source.MethodOfSettlement;
            dest.TestForAsbestosRequired = source.TestForAsbestosRequired;
            dest.InspectionType = source.InspectionType;
            dest.CauseOfDamage = source.CauseOfDamage;
            dest.Notes = source.Notes;
        }
    }
}
