/*
 * Copies one vendor invoice page into an existing destination doc. Service fees, claim summary and
 * roofs are nested docs, filled through their own CopyTo into the destination's instances, which
 * must already exist. The dates and the vendor, adjuster, policy, fee and dataset fields are
 * assigned directly. InvoiceCreationDate is copied too, so the copy shares the creation time that
 * the invoice collection uses to find pages.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VendorInvoiceDocExtensions
    {
        public static void CopyTo(this IVendorInvoiceDoc source, IVendorInvoiceDoc dest)
        {
            source.ServiceFees.CopyTo(dest.ServiceFees);
            source.ClaimSummary.CopyTo(dest.ClaimSummary);
            source.Roofs.CopyTo(dest.Roofs);

            dest.InvoiceCreationDate = source.InvoiceCreationDate;
            dest.SupplementOf = source.SupplementOf;
            dest.VendorCompany = source.VendorCompany;
            dest.StormNumber = source.StormNumber;
            dest.AdjusterID = source.AdjusterID;
            dest.AdjusterName = source.AdjusterName;
            dest.InvoiceDate = source.InvoiceDate;
            dest.PolicyType = source.PolicyType;
            dest.GrossLoss = source.GrossLoss;
            dest.AdjustmentFeeType = source.AdjustmentFeeType;
            dest.AdjustmentFeeAmount = source.AdjustmentFeeAmount;
            dest.LastViewedDate = source.LastViewedDate;
            dest.DailyRate = source.DailyRate;
            dest.DatasetID = source.DatasetID;
        }
    }
}
