/*
 * Holds service fees, claim summary and roofs as get-only sub-documents alongside four settable
 * dates; SupplementOf is itself a DateTime.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVendorInvoiceDoc
    {
        IServiceFeesDoc ServiceFees { get; }
        IVIClaimSummaryDoc ClaimSummary { get; }
        IVIRoofsDoc Roofs { get; }

        DateTime InvoiceCreationDate { get; set; }
        DateTime SupplementOf { get; set; }
        DateTime InvoiceDate { get; set; }
        DateTime LastViewedDate { get; set; }
    }
}
