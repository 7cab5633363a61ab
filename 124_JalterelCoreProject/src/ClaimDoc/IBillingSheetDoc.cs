/*
 * The billing sheet for a claim: read-only sub-documents for each kind of charge line, an invoice
 * date range and number, and sheet-wide tax settings. Most of the line types shown here carry
 * their own checked and taxable flags, which sit beside the sheet's TaxesChecked and TaxesPercent.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBillingSheetDoc
    {
        IBSAddlServicesDoc AddlServices { get; }
        IBSDrvTimeDoc DrivingTime { get; }
        IBSFlatRateDoc FlatRate { get; }
        DateTime InvoiceDateFrom { get; set; }
        DateTime InvoiceDateTo { get; set; }
        IBSMilesDoc Miles { get; }
        IBSNfipFeeScheduleDoc NfipFeeSchedule { get; }
        IBSOtherExpDoc OtherExpenses { get; }
        IBSPctOfLossDoc PctOfLoss { get; }
        /// <summary>
        /// Two admin fee shapes exist side by side: OldAdminFee is a single percent line, and
        /// AdminFeeWithFlatFee pairs a percent fee with a flat rate.
        /// </summary>
        IBSAdminFeeDoc OldAdminFee { get; }
        IBSNewAdminFeeDoc AdminFeeWithFlatFee { get; }
        IBSPhoneDoc Phone { get; }
        IBSPhotosDoc Photos { get; }
        IBSTAndEDoc TAndE { get; }
        bool TaxesChecked { get; set; }
        double TaxesPercent { get; set; }
        string InvoiceNum { get; set; }
        string Attention { get; set; }
        string ExplanationOfCharges { get; set; }
    }
}
