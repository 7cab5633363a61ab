/*
 * Copies the project info block. Assignment IDs, Xm8Version, creation date, profile, claim and
 * policy numbers, the insured's contact and loss details, the OldClaimRep values, email content
 * and CCAdjuster are assigned directly. The company header and claim rep sub-documents are then
 * filled through their own CopyTo methods.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ProjectInfoDocExtensions
    {
        public static void CopyTo(this IProjectInfoDoc source, IProjectInfoDoc dest)
        {
            dest.NewAssignmentID = source.NewAssignmentID;
            dest.OriginalAssignmentID = source.OriginalAssignmentID;
            dest.CarrierAssignId = source.CarrierAssignId;
            dest.Xm8Version = source.Xm8Version;
            dest.CreationDate = source.CreationDate;
            dest.Profile = source.Profile;

            dest.ClaimNum = source.ClaimNum;
            dest.PolicyNum = source.PolicyNum;

            dest.InsuredName = source.InsuredName;
            dest.InsuredEmail = source.InsuredEmail;
            dest.InsuredStreet = source.InsuredStreet;
            dest.InsuredCity = source.InsuredCity;
            dest.InsuredState = source.InsuredState;
            dest.InsuredZip = source.InsuredZip;
            dest.InsuredCountry = source.InsuredCountry;
            dest.InsuredPhone = source.InsuredPhone;
            dest.DateOfLoss = source.DateOfLoss;
            dest.TypeOfLoss = source.TypeOfLoss;

            dest.OldClaimRepName = source.OldClaimRepName;
            dest.OldClaimRepPhone = source.OldClaimRepPhone;
            dest.OldClaimRepEmail = source.OldClaimRepEmail;
            dest.EmailContent = source.EmailContent;

            dest.CCAdjuster = source.CCAdjuster;

            // These are filled in place, so both source and destination must already hold these
            // sub-documents; a null one makes the called CopyTo fail on its first property access.
            source.CompanyHeaderDoc.CopyTo(dest.CompanyHeaderDoc);
            source.ClaimRepDoc.CopyTo(dest.ClaimRepDoc);
        }
    }
}
