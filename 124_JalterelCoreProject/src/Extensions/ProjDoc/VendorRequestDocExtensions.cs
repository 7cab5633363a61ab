/*
 * Copies a vendor request and reads its vendor ID from the general info doc.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VendorRequestDocExtensions
    {
        public static void CopyTo(this IVendorRequestDoc source, IVendorRequestDoc dest)
        {
            source.GeneralInfoDoc.CopyTo(dest.GeneralInfoDoc);

            dest.TimeCreated = source.TimeCreated;
            dest.TimeRecieved = source.TimeRecieved;
            dest.TimeCancelSent = source.TimeCancelSent;
            dest.StatusData = source.StatusData;
        }

        /// <summary>
        /// Parses GeneralInfoDoc.VendorID as an int and returns -1 when it is null, empty or not a
        /// valid integer, such as "12a".
        /// </summary>
        public static int GetVendorID(this IVendorRequestDoc self)
        {
            int vendorID;
            if (Int32.TryParse(self.GeneralInfoDoc.VendorID, out vendorID))
            {
                return vendorID;                
            }
            return -1;
        }
    }
}
