/*
 * Computes a billing sheet's money totals and copies the whole sheet. The expense and service
 * subtotals add up only the lines marked checked. The two tax methods walk the same branches but
 * count only the lines that are also taxable, and they return zero unless TaxesChecked is set.
 * GetExpensesTotal and GetServicesTotal add each tax to its subtotal, and GetTotal rounds those
 * two results separately before adding them. Any line added to a subtotal must also be added to
 * the matching tax method, or it will never be taxed.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> BillingSheetDoc helpers. </summary>
    public static class BillingSheetDocExtensions
    {
        /// <summary> Returns the expenses subtotal. </summary>
        public static double GetExpensesSubtotal(this IBillingSheetDoc doc)
        {
            var amount = 0.0;
            // Expense lines are independent, so any combination of the four can add to the amount.
            // If none are checked, the result is 0.
            if (doc.Miles.IsChecked)
            {
                amount += doc.Miles.GetTotalExpense();
            }
            if (doc.Photos.IsChecked)
            {
                amount += doc.Photos.GetTotalExpense();
            }
            if (doc.Phone.IsChecked)
            {
                // Phone and other expenses add their stored Total. Miles and photos go through
                // GetTotalExpense.
                amount += doc.Phone.Total;
            }
            if (doc.OtherExpenses.IsChecked)
            {
                amount += doc.OtherExpenses.Total;
            }

            return amount;
        }

        /// <summary> Returns the expenses total. </summary>
        public static double GetExpensesTotal(this IBillingSheetDoc doc)
        {
            return GetExpensesSubtotal(doc) + GetTaxOnExpenses(doc);
        }

        /// <summary> Returns the services subtotal. </summary>
        public static double GetServicesSubtotal(this IBillingSheetDoc doc)
        {
            var amount = 0.0;
            // The primary service fee is exactly one of four, chosen in priority order: TAndE,
            // then FlatRate, then NfipFeeSchedule. If none of these is checked, the else branch
            // always falls back to PctOfLoss.
            if (doc.TAndE.IsChecked)
            {
                amount += doc.TAndE.GetTotalAmount();
            }
            else if (doc.FlatRate.IsChecked)
            {
                amount += doc.FlatRate.Fee;
            }
            else if (doc.NfipFeeSchedule.IsChecked)
            {
                amount += doc.NfipFeeSchedule.Fee;
            }
            else
            {
                // PctOfLoss is used here without checking its own IsChecked flag, because it is
                // the default when no other primary fee is checked.
                amount += doc.PctOfLoss.GetTotal();
            }
            // Driving time, additional services and the admin fee are add-ons, each counted on its
            // own flag, on top of the primary fee.
            if (doc.DrivingTime.IsChecked)
            {
                amount += doc.DrivingTime.GetTotal();
            }
            if (doc.AddlServices.IsChecked)
            {
                amount += doc.AddlServices.GetTotal();
            }
            // Only AdminFeeWithFlatFee counts here. OldAdminFee is copied with the sheet but does
            // not enter any total in this class.
            if (doc.AdminFeeWithFlatFee.IsChecked)
            {
                // PercentChecked selects the percent fee, already rounded to cents by its
                // GetTotal; otherwise the flat fee is used.
                if (doc.AdminFeeWithFlatFee.PercentChecked)
                {
                    amount += doc.AdminFeeWithFlatFee.PercentFee.GetTotal();
                }
                else
                {
                    amount += doc.AdminFeeWithFlatFee.FlatRate.Fee;
                }
            }
            return amount;
        }

        /// <summary> Returns the services total. </summary>
        public static double GetServicesTotal(this IBillingSheetDoc doc)
        {
            return GetServicesSubtotal(doc) + GetTaxOnServices(doc);
        }

        /// <summary> Returns the tax amount. </summary>
        public static double GetTaxAmount(this IBillingSheetDoc doc)
        {
            return GetTaxOnServices(doc) + GetTaxOnExpenses(doc);
        }

        /// <summary> Returns the tax amount expenses. </summary>
        public static double GetTaxOnExpenses(this IBillingSheetDoc doc)
        {
            // With taxes off, the method returns 0 whatever the line flags say.
            if (doc.TaxesChecked)
            {
                var taxable = 0.0;
                if (doc.Miles.IsChecked)
                {
                    AddAmount(doc.Miles.IsTaxable, doc.Miles.GetTotalExpense(), ref taxable);
                }
                if (doc.Photos.IsChecked)
                {
                    AddAmount(doc.Photos.IsTaxable, doc.Photos.GetTotalExpense(), ref taxable);
                }
                if (doc.Phone.IsChecked)
                {
                    AddAmount(doc.Phone.IsTaxable, doc.Phone.Total, ref taxable);
                }
                if (doc.OtherExpenses.IsChecked)
                {
                    AddAmount(doc.OtherExpenses.IsTaxable, doc.OtherExpenses.Total, ref taxable);
                }

                // The tax is not rounded here. Example: 200 taxable at TaxesPercent 8.25 gives
                // 16.5.
                return taxable * doc.TaxesPercent / 100;
            }
            return 0.0;
        }

        /// <summary> Returns the tax amount services. </summary>
        public static double GetTaxOnServices(this IBillingSheetDoc doc)
        {
            if (doc.TaxesChecked)
            {
                var taxable = 0.0;
                // This branch order must match GetServicesSubtotal, so the same single primary fee
                // is the one tested for tax.
                if (doc.TAndE.IsChecked)
                {
                    AddAmount(doc.TAndE.IsTaxable, doc.TAndE.GetTotalAmount(), ref taxable);
                }
                else if (doc.FlatRate.IsChecked)
                {
                    AddAmount(doc.FlatRate.IsTaxable, doc.FlatRate.Fee, ref taxable);
                }
                else if (doc.NfipFeeSchedule.IsChecked)
                {
                    AddAmount(doc.NfipFeeSchedule.IsTaxable, doc.NfipFeeSchedule.Fee, ref taxable);
                }
                else
                {
                    AddAmount(doc.PctOfLoss.IsTaxable, doc.PctOfLoss.GetTotal(), ref taxable);
                }
                if (doc.DrivingTime.IsChecked)
                {
                    AddAmount(doc.DrivingTime.IsTaxable, doc.DrivingTime.GetTotal(), ref taxable);
                }
                if (doc.AddlServices.IsChecked)
                {
                    AddAmount(doc.AddlServices.IsTaxable, doc.AddlServices.GetTotal(), ref taxable);
                }
                // This mirrors the admin fee choice in GetServicesSubtotal, using the IsTaxable
                // flag of whichever option is active.
                var adminFeeNew = doc.AdminFeeWithFlatFee;
                if (adminFeeNew.IsChecked)
                {
                    if (adminFeeNew.PercentChecked)
                    {
                        AddAmount(adminFeeNew.PercentFee.IsTaxable, adminFeeNew.PercentFee.GetTotal(), ref taxable);
                    }
                    else
                    {
                        AddAmount(adminFeeNew.FlatRate.IsTaxable, adminFeeNew.FlatRate.Fee, ref taxable);
                    }
                }

                return taxable * doc.TaxesPercent / 100;
            }
            return 0.0;
        }

        /// <summary> Returns the total. </summary>
        public static double GetTotal(this IBillingSheetDoc doc)
        {
            // Services and expenses are rounded to cents separately before they are added.
            // Example: 333.333 and 10.004 give 333.33 + 10.00 = 343.33. Because GetTaxAmount is
            // unrounded, it can differ by a fraction of a cent from what this total implies.
            return SysMath.Round(GetServicesTotal(doc), 2) + SysMath.Round(GetExpensesTotal(doc), 2);
        }

        /// <summary>
        /// This adds the amount to the running taxable sum only when the line is taxable, and
        /// otherwise leaves it unchanged.
        /// </summary>
        private static void AddAmount(bool isTaxable, double amount, ref double taxable)
        {
            if (isTaxable)
            {
                taxable += amount;
            }
        }

        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBillingSheetDoc source, IBillingSheetDoc dest)
        {
            // Each sub-line is copied into dest's existing object through its own CopyTo, and
            // scalar fields are assigned directly. The copy order does not affect the result.
            source.AddlServices.CopyTo(dest.AddlServices);
            source.DrivingTime.CopyTo(dest.DrivingTime);
            source.FlatRate.CopyTo(dest.FlatRate);
            dest.InvoiceDateFrom = source.InvoiceDateFrom;
            dest.InvoiceDateTo = source.InvoiceDateTo;
            source.Miles.CopyTo(dest.Miles);
            source.NfipFeeSchedule.CopyTo(dest.NfipFeeSchedule);
            source.OtherExpenses.CopyTo(dest.OtherExpenses);
            source.PctOfLoss.CopyTo(dest.PctOfLoss);
            // Both admin fee blocks are copied, even though only AdminFeeWithFlatFee is used in
            // the totals above.
            source.OldAdminFee.CopyTo(dest.OldAdminFee);
            source.AdminFeeWithFlatFee.CopyTo(dest.AdminFeeWithFlatFee);
            source.Phone.CopyTo(dest.Phone);
            source.Photos.CopyTo(dest.Photos);
            source.TAndE.CopyTo(dest.TAndE);
            dest.TaxesChecked = source.TaxesChecked;
            dest.TaxesPercent = source.TaxesPercent;
            dest.InvoiceNum = source.InvoiceNum;
            dest.Attention = source.Attention;
            dest.ExplanationOfCharges = source.ExplanationOfCharges;
        }
    }
}
