/*
 * Reads all date values at once through FetchDatesData, which returns a DatesData, but writes them
 * one at a time: each SaveDate method takes an XWDateTime, and the two inspection savers take a
 * bool. Four onsite questions (onsite inspection, estimated onsite, onsite payment and printed
 * onsite) each expose Answered, Visible and Enabled flags beside their value. Estimated onsite,
 * onsite payment and printed onsite can be set through their own properties. IsInspectionOnsite is
 * read-only, so it is written through SaveIsInspectionOnsite.
 */
using Core.Sys;

namespace Ixdalor.Helpers
{
    public interface IDatesHelper
    {
        DatesData FetchDatesData();

        void SaveIsInspectionOnsite(bool isInspectionOnsite);

        void SaveInspectionPerformed(bool inspectionPerformed);

        void SaveDateLoss(XWDateTime date);

        void SaveDateReceived(XWDateTime date);

        void SaveDateAssigned(XWDateTime date);

        void SaveDateEntered(XWDateTime date);

        void SaveDateContacted(XWDateTime date);

        void SaveDateAppointment(XWDateTime date);

        void SaveDateCompleted(XWDateTime date);

        void SaveDateJobCompleted(XWDateTime date);

        void SaveDateContentsCompleted(XWDateTime date);

        void SaveDateProjectedComplete(XWDateTime date);

        void SaveDateProjectedStart(XWDateTime date);

        void SaveDateInspection(XWDateTime date);

        bool IsOnsiteInspectionAnswered { get; }

        bool IsOnsiteInspectionVisible { get; }

        bool IsInspectionOnsite { get; }

        bool IsOnsiteInspectionEnabled { get; }

        bool IsEstimatedOnsiteVisible { get; }

        bool IsEstimatedOnsiteAnswered { get; }

        bool IsEstimatedOnsite { get; set; }

        bool IsEstimatedOnsiteEnabled { get; }

        bool IsOnsitePaymentAnswered { get; }

        bool IsOnsitePayment { get; set; }

        bool IsOnsitePaymentVisible { get; }

        bool IsOnsitePaymentEnabled { get; }

        bool IsPrintedOnsiteAnswered { get; }

        bool IsPrintedOnsite { get; set; }

        bool IsPrintedOnsiteEnabled { get; }

        bool IsPrintedOnsiteVisible { get; }
    }
}
