/*
 * Copies only PriorPayment from one ISOLCoverageDDoc to another, and no other fields are touched.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class SOLCoverageDDocExtensions
    {
        public static void CopyTo(this ISOLCoverageDDoc source, ISOLCoverageDDoc dest)
        {
            dest.PriorPayment = source.PriorPayment;
        }
    }
}
