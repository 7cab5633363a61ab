/*
 * Copies a return product preference onto an existing destination: the email address, fax phone
 * and extension, and the Lordevex, Email, PostalMail and Fax values. It is one of the nested
 * copies AssignmentReferralDocExtensions delegates to.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IARReturnProductPreference helpers. </summary>
    public static class ARReturnProductPreferenceExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IARReturnProductPreference source, IARReturnProductPreference dest)
        {
            dest.EmailAddress = source.EmailAddress;
            dest.FaxPhone = source.FaxPhone;
            dest.FaxPhoneExt = source.FaxPhoneExt;
            dest.Lordevex = source.Lordevex;
            dest.Email = source.Email;
            dest.PostalMail = source.PostalMail;
            dest.Fax = source.Fax;
        }
    }
}
