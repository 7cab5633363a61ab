/*
 * Copies loss details from one loss-info doc to another. Plain values such as dates and the policy
 * number are assigned directly. The address, reserved, loss payment, probable incurred and
 * coverage parts are filled into the destination's existing objects by their own CopyTo
 * extensions.
 */
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ISOLossInfoDocExtensions
    {
        public static void CopyTo(this IISOLossInfoDoc source, IISOLossInfoDoc dest)
        {
            dest.TOLDesc = source.TOLDesc;
            dest.AdjusterCompanyName = source.AdjusterCompanyName;
            dest.DateOfLoss = source.DateOfLoss;
            dest.PolicyNumber = source.PolicyNumber;
            dest.OriginalInceptionDate = source.OriginalInceptionDate;
            dest.ExpirationDate = source.ExpirationDate;
            // The nested parts are not replaced; dest keeps its own instances and only receives
            // their contents.
            source.Address.CopyTo (dest.Address);
            source.Reserved.CopyTo (dest.Reserved);
            source.LossPayment.CopyTo (dest.LossPayment);
            source.ProbableIncurred.CopyTo (dest.ProbableIncurred);
            source.Coverage.CopyTo (dest.Coverage);
        }
    }
}
