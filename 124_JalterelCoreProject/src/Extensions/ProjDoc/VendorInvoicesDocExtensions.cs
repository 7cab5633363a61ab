using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Extension helpers for the list of vendor invoice pages: copy, insert, remove and lookup.
    /// </summary>
    public static class VendorInvoicesDocExtensions
    {
        public static void CopyTo(this IVendorInvoicesDoc source, IVendorInvoicesDoc dest)
        {
            // dest is cleared before copying, so its previous pages are discarded.
            dest.DocsHaveChanged = source.DocsHaveChanged;

            dest.Items.Clear();
            foreach (var vendorCompanyInfoDoc in source.Items)
            {
                var vendorCompanyInfoDocCopy = dest.CreateItem();
                vendorCompanyInfoDoc.CopyTo(vendorCompanyInfoDocCopy);
                dest.Items.Add(vendorCompanyInfoDocCopy);
            }
        }

        //This method is to aloow us to step over this main vi page and insert another before it. 
        public static void Add(this IVendorInvoicesDoc self, IVendorInvoiceDoc appendBeforeDoc, IVendorInvoiceDoc doc)
        {
            self.Items.Add(appendBeforeDoc, doc);
        }

        /// <summary>
        /// Removes nothing when no page has this ID. Only the first match is removed.
        /// </summary>
        public static void Remove(this IVendorInvoicesDoc self, string vendorInvoiceDocID)
        {
            IVendorInvoiceDoc doc;
            if (self.Get(vendorInvoiceDocID, out doc))
            {
                self.Items.Remove(doc);
            }
        }

        /// <summary>
        /// The ID comes from GetID, so it matches only when the vendor company and creation time
        /// are both equal.
        /// </summary>
        public static bool Get(this IVendorInvoicesDoc self, string invoiceID, out IVendorInvoiceDoc doc)
        {
            doc = self.Items.FirstOrDefault(x => x.GetID() == invoiceID);
            return (doc != null);
        }

        //Creation time is used to refer to a certain VI page, no other VI Pages will have this same detail
        public static bool Get(this IVendorInvoicesDoc self, DateTime invCreationTime, out IVendorInvoiceDoc doc)
        {
            // This is an exact DateTime equality, which compares ticks and ignores Kind.
            doc = self.Items.FirstOrDefault(x => (x.InvoiceCreationDate == invCreationTime));
            return (doc != null);
        }
        /// <summary>
        /// This is used by the report to break each VI page into a separate VI Report.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string GetID(this IVendorInvoiceDoc self)
        {
            // A local creation time is converted to UTC first, so the same moment gives the same
            // ID whether it was stored as local or UTC.
            var creationTime = self.InvoiceCreationDate;
            if (creationTime.Kind == DateTimeKind.Local)
            {
                creationTime = creationTime.ToUniversalTime();
            }

            // The date part uses the current culture's short date format, so the ID text depends
            // on the machine's culture. Seconds and smaller units are not included.
            var date = string.Format("{0:d}", creationTime);
            var time = creationTime.ToString("HH:mm");
            return string.Format("{0} : {1} {2}", self.VendorCompany, date, time);
        }
    }
}
