/*
 * Copies a collection of download documents and finds a download by its timestamp. CopyTo clears
 * the destination and rebuilds it with items created by the destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XIDownloadsDocExtensions
    {
        public static void CopyTo(this IXIDownloadsDoc source, IXIDownloadsDoc dest)
        {
            dest.Items.Clear();
            foreach (IXIDownloadDoc doc in source.Items)
            {
                IXIDownloadDoc download = dest.CreateItem();
                doc.CopyTo(download);
                dest.Items.Add(download);
            }
        }

        public static bool Get(this IXIDownloadsDoc self, DateTime downloadDate, out IXIDownloadDoc doc)
        {
            // This takes the first item whose DownloadDateTime equals the given value exactly. If
            // none matches, doc is null and the result is false.
            doc = self.Items.FirstOrDefault(x => x.DownloadDateTime == downloadDate);

            return doc != null;
        }
    }
}
