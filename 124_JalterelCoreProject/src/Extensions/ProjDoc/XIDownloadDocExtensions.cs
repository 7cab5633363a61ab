/*
 * Copies the download time, XML text and imported flag from one download document to another.
 */
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XIDownloadDocExtensions
    {
        public static void CopyTo(this IXIDownloadDoc source, IXIDownloadDoc dest)
        {
            dest.DownloadDateTime = source.DownloadDateTime;
            dest.XML = source.XML;
            dest.HasBeenImported = source.HasBeenImported;
        }
    }
}
