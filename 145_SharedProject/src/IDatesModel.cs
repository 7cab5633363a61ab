using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    /// <summary>
    /// Dates, inspection flags and appointment state of the open project, with which of them are
    /// visible, editable or already answered.
    /// </summary>
    public interface IDatesModel
    {
        bool IsOnsiteInspectionAnswered { get; }
        bool IsEstimatedOnsiteAnswered { get; }
        bool IsPrintedOnsiteAnswered { get; }
        bool IsOnsitePaymentAnswered { get; }

        bool IsOnsiteInspectionEnabled { get; }
        bool IsEstimatedOnsiteEnabled { get; }
        bool IsOnsitePaymentEnabled { get; }
        bool IsPrintedOnsiteEnabled { get; }
        bool IsDateInspectedEnabled { get; }

        List<DateIdent> AvailableDateTypes { get; }

        bool IsInspectionPerformedVisible { get; }

        bool IsOnsiteInspectionVisible { get; }

        bool IsEstimatedOnsiteVisible { get; }

        bool IsPrintedOnsiteVisible { get; }

        bool IsOnsitePaymentVisible { get; }

        bool IsJobContractedAvailable { get; }

        bool IsDateReceivedAvailable { get; }

        bool IsInspectionPerformed { get; set; }
        bool IsOnsiteInspection { get; set; }
        bool IsEstimatedOnsite { get; set; }
        bool IsOnsitePayment { get; set; }
        bool IsPrintedOnsite { get; set; }

        bool DateContactedModifiable { get; }
        bool DateOfLossModifiable { get; }
        bool DateReceivedModifiable { get; }
        bool DateProjectedCompleteModifiable { get; }
        bool DateProjectedStartModifiable { get; }
        List<DatesBooleanDataFieldModel> AvailableBooleanFeatureFields { get; }

        /// <summary>
        /// Rebuilds the available date types while keeping those in keptDates.
        /// </summary>
        void UpdateAvailableDatesKeeping(List<object> keptDates);

        /// <summary>
        /// Applies the consequences of changing whether an inspection was performed to the
        /// dependent onsite flags.
        /// </summary>
        void HandleInspectionPerformedChanged(bool inspectionPerformed);
        void HandleOnsiteInspectionChanged(bool state);

        bool IsDateAvailable(DateType type);
        bool IsReadOnly(DateType type);
        /// <summary>
        /// Check IsReadOnly and IsDateAvailable for the type before saving.
        /// </summary>
        void SaveDate(DateType type, XWDateTime date);
        XWDateTime GetDate(DateType type);

#if false // The built AdmDoc holds no appointment status; only the Android app (275) would ask.
        AppointmentStatusEnum GetAppointmentStatus();
#endif

        /// <summary>
        /// Builds the date types and the links between flags; members that read availability rely
        /// on it having run.
        /// </summary>
        void SetupDateTypesAndDependencies();

        // Whether a date shows and requires its time, as 260's version of this interface asks (DatesModel holds them;
        // the Android app, 275, calls them).
        bool ShouldShowTime(DateType type);
        bool IsTimeRequired(DateType type);
    }
}
