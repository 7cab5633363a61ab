/*
 * Contract for a project's dates screen. Dates are read, saved and checked by DateType:
 * availability, read-only state, whether to show a time and whether a time is required, plus the
 * appointment status. Five yes/no flags go with the dates. For each flag there are separate
 * members for its value, whether it has been answered, whether it is enabled and whether it is
 * visible. Two handler methods take a new inspection-performed or onsite-inspection value.
 * SetupDateTypesAndDependencies and UpdateAvailableDatesKeeping rebuild the available date types,
 * and the latter takes the dates to keep.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

// ReSharper disable ValueParameterNotUsed
namespace Shared.Project
{
    /// <summary>
    /// Names the five yes/no date fields; members are spelled as they stand (EstimatedOnsight,
    /// PrintedOnsight, OnsightPayment), and any mapping must match them exactly.
    /// </summary>
    public enum DateBooleanFieldType
    {
        InspectionPerformed,
        OnSiteInspection,
        EstimatedOnsight,
        PrintedOnsight,
        OnsightPayment
    }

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
        /// Takes the dates to keep as plain objects, so their element type is not checked at
        /// compile time.
        /// </summary>
        void UpdateAvailableDatesKeeping(List<object> keptDates);
        void HandleInspectionPerformedChanged(bool inspectionPerformed);
        void HandleOnsiteInspectionChanged(bool state);
        bool IsDateAvailable(DateType type);
        bool IsReadOnly(DateType type);
        /// <summary>
        /// Dates are exchanged as Core.Sys.XWDateTime rather than System.DateTime.
        /// </summary>
        void SaveDate(DateType type, Core.Sys.XWDateTime date);
        Core.Sys.XWDateTime GetDate(DateType type);
        Ixrerio.Data.ProjDoc.AppointmentStatusEnum GetAppointmentStatus();
        void SetupDateTypesAndDependencies();
        bool ShouldShowTime(DateType type);
        bool IsTimeRequired(DateType type);
    }
}
