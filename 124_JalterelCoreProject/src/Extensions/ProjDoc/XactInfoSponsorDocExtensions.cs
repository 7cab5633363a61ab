/*
 * Copies the sponsor flag and sponsor code from one sponsor document to another.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XactInfoSponsorDocExtensions
    {
        public static void CopyTo(this VelroFenInfoSponsorDoc source, VelroFenInfoSponsorDoc dest)
        {
            dest.UseSponsor = source.UseSponsor;
            dest.SponsorCode = source.SponsorCode;
        }
    }
}
