/*
 * Copies homeowner loss data by delegating each of its six sections (building, APS, UPP, two
 * "other" sections, loss of use) to its own CopyTo into dest's existing objects.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class HomeownerLossDataDocExtensions
    {
        public static void CopyTo(this IHomeownerLossDataDoc source, IHomeownerLossDataDoc dest)
        {
            source.BldgInfo.CopyTo(dest.BldgInfo);
            source.APSInfo.CopyTo(dest.APSInfo);
            source.UPPInfo.CopyTo(dest.UPPInfo);
            source.Other1.CopyTo(dest.Other1);
            source.Other2.CopyTo(dest.Other2);
            source.LossOfUse.CopyTo(dest.LossOfUse);
        }
    }
}
