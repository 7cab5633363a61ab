/*
 * Rebuilds a request collection as a deep copy and finds a request by the Guid of its general info
 * doc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VendorRequestsDocExtensions
    {
        public static void CopyTo(this IVendorRequestsDoc source, IVendorRequestsDoc dest)
        {
            dest.Items.Clear();
            foreach (var VendorRequestDoc in source.Items)
            {
                var VendorRequestDocCopy = dest.CreateItem();
                VendorRequestDoc.CopyTo(VendorRequestDocCopy);
                dest.Items.Add(VendorRequestDocCopy);
            }
        }

        /// <summary>
        /// Matches on GeneralInfoDoc.Guid alone and returns the first match, or null when no
        /// request has that Guid.
        /// </summary>
        public static IVendorRequestDoc GetRequest(this IVendorRequestsDoc self, IGeneralInfoDoc targetDoc)
        {
            return self.Items.FirstOrDefault(x => x.GeneralInfoDoc.Guid == targetDoc.Guid);
        }
    }
}
