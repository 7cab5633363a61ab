/*
 * Builds the ordered list of date fields to show, each with a DateType, a label resource and an
 * inspection-name resource, from the date options that xm8State reports as available. When
 * USE_HO3_MODE is available, a fixed set is used instead: entered, assigned, project completed and
 * job completed are added whatever their own flags say, and every other date is left out. The
 * order of the AddDate calls below is the order of the returned list. The one-argument overload
 * passes isAsgn as false.
 */
using System.Collections.Generic;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    public class DateLayout
    {
        public static List<DateIdent> GetDates(IXm8State xm8State)
        {
            return GetDates(false, xm8State);
        }

        /// <summary>
        /// isAsgn only affects the contacted date: it adds that entry even when DateContacted is
        /// not available, but never in HO3 mode.
        /// </summary>
        public static List<DateIdent> GetDates(bool isAsgn, IXm8State xm8State)
        {
            List<DateIdent> l = new List<DateIdent>();

            // Set once the entered date is placed near the top, so the check at the end of the
            // method cannot add it a second time.
            bool dateEnteredAdded = false;

            // Read once and used below to override most of the per-date availability checks.
            bool isHO3 = xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.USE_HO3_MODE);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateOfLoss) && !isHO3)
                AddDate(l, DateType.DateOfLoss, RS.IDS_ADM_DATE_OF_LOSS, RS.INS_ADM_DATE_OF_LOSS);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateEntered) || isHO3)
            {
                AddDate(l, DateType.DateEntered, RS.IDS_ADM_DATE_ENTERED, RS.INS_ADM_DATE_ENTERED);
                dateEnteredAdded = true;
            }

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateEstAssigned) || isHO3)
                AddDate(l, DateType.DateAssigned, RS.IDS_ADM_DATE_EST_ASSIGNED, RS.INS_ADM_DATE_EST_ASSIGNED);

            // This entry and the next both use DateType.DateReceived with different labels, so
            // with both options available the list holds two entries of that type.
            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateJobContracted) && !isHO3)
                AddDate(l, DateType.DateReceived, RS.IDS_ADM_DATE_JOB_CONTRACTED, RS.INS_ADM_DATE_JOB_CONTRACTED);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateReceived) && !isHO3)
                AddDate(l, DateType.DateReceived, RS.IDS_ADM_DATE_RECEIVED, RS.INS_ADM_DATE_RECEIVED);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateContacted) || isAsgn)
            {
                // Not shown in HO3 mode
                if (!isHO3)
                    AddDate(l, DateType.DateContacted, RS.IDS_ADM_DATE_CONTACTED, RS.INS_ADM_DATE_CONTACTED);
            }

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DisplayDateProjectCompleted) || isHO3)
                AddDate(l, DateType.DateProjectCompleted, RS.IDS_ADM_DATE_EST_COMPLETED, RS.INS_ADM_DATE_EST_COMPLETED);

            // This entry and the next both carry DateType.DateInspected in the same way.
            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DisplayDateInspectionBegan) && !isHO3)
                AddDate(l, DateType.DateInspected, RS.IDS_ADM_DATE_JOB_BEGAN, RS.INS_ADM_DATE_JOB_BEGAN);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateInspected) && !isHO3)
                AddDate(l, DateType.DateInspected, RS.IDS_ADM_DATE_INSPECTED, RS.INS_ADM_DATE_INSPECTED);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DisplayDateInspectionCompleted) || isHO3)
                AddDate(l, DateType.DateJobCompleted, RS.IDS_ADM_DATE_JOB_COMPLETED, RS.INS_ADM_DATE_JOB_COMPLETED);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateContentsCompleted) && !isHO3)
                AddDate(l, DateType.DateContentsCompleted, RS.IDS_ADM_DATE_CONTENTS_COMPLETED, RS.INS_ADM_DATE_CONTENTS_COMPLETED);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateProjectedStart) && !isHO3)
                AddDate(l, DateType.DateProjectedStart, RS.IDS_ADM_DATE_PROJECTED_START, RS.INS_ADM_DATE_PROJECTED_START);

            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateProjectedComplete) && !isHO3)
                AddDate(l, DateType.DateProjectedComplete, RS.IDS_ADM_DATE_PROJECTED_COMPLETE, RS.INS_ADM_DATE_PROJECTED_COMPLETE);

            if (!dateEnteredAdded && xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateEntered) && !isHO3)
                AddDate(l, DateType.DateEntered, RS.IDS_ADM_DATE_ENTERED, RS.INS_ADM_DATE_ENTERED);

            return l;
        }

        /// <summary>
        /// Appends a new DateIdent, storing the label and inspection name exactly as the resource
        /// strings passed in.
        /// </summary>
        private static void AddDate(List<DateIdent> diList, DateType type, string labelId, string inspectionName)
        {
            DateIdent di = new DateIdent();
            di.Type = type;
            di.Label = labelId;
            di.InspectionName = inspectionName;
            diList.Add(di);
        }
    }

    /// <summary>
    /// Plain holder with public fields, filled here through AddDate.
    /// </summary>
    public class DateIdent
    {
        public DateType Type;
        public string Label;
        public string InspectionName;
    }
}
