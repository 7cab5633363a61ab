/*
 * Copies a payment document and derives values from it. CopyTo hands each nested list or snapshot
 * to its own CopyTo, assigns the scalar fields, and then applies void and recut states through
 * setter methods. GetAmount and HasACV total the distribution or loss-of-use entries. The PDF
 * report filename helpers read, create or store the name kept on the payment's FileReference.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Jalterel.Core.Calculations;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Extensions;
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentDocExtensions
    {
        public static void CopyTo(this IPTPaymentDoc source, IPTPaymentDoc dest)
        {
            source.PaymentTrackerSnapShot.CopyTo(dest.PaymentTrackerSnapShot);
            source.LossOfUseList.CopyTo(dest.LossOfUseList);
            source.PTPaymentDists.CopyTo(dest.PTPaymentDists);
            source.PTPaymentRefs.CopyTo(dest.PTPaymentRefs);
            dest.SupplementNum = source.SupplementNum;
            dest.PaymentType = source.PaymentType;
            dest.Date = source.Date;
            dest.RCDeferredAmount = source.RCDeferredAmount;
            dest.ACVAmount = source.ACVAmount;
            dest.CheckNumber = source.CheckNumber;
            dest.UserID = source.UserID;
            dest.Note = source.Note;
            dest.DeferredNotes = source.DeferredNotes;

            // Void and recut are only set here, never cleared, so a dest that is already voided or
            // recut keeps that state when the source is not.
            if (source.Voided)
            {
                dest.SetVoidCheck();
            }

            if (source.Recut)
            {
                dest.SetRecutCheck();
            }

            source.FileReference.CopyTo(dest.FileReference, true);
        }

        /// <summary>
        /// Sums each distribution's Amount minus Deferred and tests the total with
        /// SysMath.CompareDoubles, so only a positive total counts. For example, distributions of
        /// 300/100 and 50/250 give 200 - 200 = 0 and return false.
        /// </summary>
        public static bool HasACV(this IPTPaymentDoc self)
        {
            double acv = 0;

            foreach (IPTPaymentDistDoc dist in self.PTPaymentDists.Items)
            {
                acv += dist.GetACVAmount();
            }

            return SysMath.CompareDoubles(acv, 0) > 0;
        }

        /// <summary>
        /// Advanced payments total their distributions and loss-of-use payments total their entries;
        /// every other type uses RCDeferredAmount plus ACVAmount. Each result is rounded to 2
        /// places.
        /// </summary>
        public static double GetAmount(this IPTPaymentDoc self)
        {
            // Example: for a payment that is neither advanced nor loss-of-use, RCDeferredAmount
            // 100.004 and ACVAmount 50 give 150.00.
            switch (self.PaymentType)
            {
                case PTPaymentType.Advanced:
                    return SysMath.Round(self.PTPaymentDists.Items.Sum(paymentDist => paymentDist.Amount), 2);
                case PTPaymentType.LossOfUse:
                    return SysMath.Round(self.LossOfUseList.Items.Sum(lossOfUse => lossOfUse.Amount), 2);
            }

            return SysMath.Round(self.RCDeferredAmount + self.ACVAmount, 2);
        }

        /// <summary>
        /// A payment missing from parent and the first payment both report position 0, so the
        /// result alone cannot tell them apart.
        /// </summary>
        public static int GetPosition(this IPTPaymentDoc self, IPTPaymentsDoc parent)
        {
            // If not found, -1 is the result of indexOf
            int index = parent.Items.IndexOf(self);

            // We will go with the assumption that the -1 position is 0
            if (index == -1)
            {
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Returns the stored name when one is present. Otherwise it returns null unless create is
        /// true, in which case the name comes from GetOrCreateXSSFilename on the file reference.
        /// </summary>
        public static string GetPDFReportFilename(this IPTPaymentDoc self, bool create, IAttachmentPathProvider attachmentPathProvider)
        {
            if (!string.IsNullOrEmpty(self.FileReference.XssFileName))
            {
                return self.FileReference.XssFileName;
            }

            if (!create)
            {
                return null;
            }

            return self.FileReference.GetOrCreateXSSFilename(attachmentPathProvider);
        }

        /// <summary>
        /// Overwrites the name that GetPDFReportFilename reads, so a later call returns this value
        /// whenever it is non-empty.
        /// </summary>
        public static void SetPDFReportFilename(this IPTPaymentDoc self, string xssFilename)
        {
            self.FileReference.XssFileName = xssFilename;
        }
    }
}
