/*
 * Copies another insurer's company, policy, type, flood coverage flag, and BldgCov and UPPCov
 * values from source to dest.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class OtherInsuranceDocExtensions {
        public static void CopyTo(this IOtherInsuranceDoc source, IOtherInsuranceDoc dest) {
            dest.Company = source.Company;
            dest.CoversFlood = source.CoversFlood;
            dest.Policy = source.Policy;
            dest.Type = source.Type;
            dest.BldgCov = source.BldgCov;
            dest.UPPCov = source.UPPCov;
        }
    }
}
