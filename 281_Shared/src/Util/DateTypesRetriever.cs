using Core.Interface.ITables;
using System.Collections.Generic;
using Shared.Res;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;

namespace Shared.Util
{
    /// <summary>
    /// This class is used to return a list of DateIdents.  DateTypes are exposed in a way that allows each app to create new
    /// date types or change their labels and file names as they see fit.  The classes in this file aim to maintain a standard
    /// amongst the apps on chosen date types, labels, and inspection names.
    /// </summary>
    public class DateTypesRetriever
    {
        public static List<DateIdent> GetDates(IXm8State xm8State)
        {
            return GetDates(false, xm8State);
        }

        public static List<DateIdent> GetDates(bool isAsgn, IXm8State xm8State)
        {
            // The flags and date types below are another version's spellings (Asgn_HUCLike, JOBBEGAN, DateEstAssigned,
            // DateDelivered, ...) that no version of AvailableEnum or DateType holds; Ixrerio.Busi's DateLayout.GetDates
            // builds the same rows (same labels and inspection names) on this program's flags and date types.
            return DateLayout.GetDates(isAsgn, xm8State);
#if false
            var dates = new List<DateIdent>();
           
            bool isHucLike = xm8State.IsAvailable(AvailableEnum.Asgn_HUCLike);
            if(xm8State.IsAvailable(AvailableEnum.DateOfLoss) && !isHucLike)
                AddDate(dates, DateType.DateOfLoss, RS.IDS_ADM_DATE_OF_LOSS, RS.INS_ADM_DATE_OF_LOSS);
            
            if (xm8State.IsAvailable(AvailableEnum.JOBBEGAN) || isHucLike)
                AddDate(dates, DateType.DateReceived, RS.IDS_ADM_DATE_JOB_CONTRACTED, RS.INS_ADM_DATE_JOB_CONTRACTED);
            
            if (xm8State.IsAvailable(AvailableEnum.ESTASSIGNED) || isHucLike)
                AddDate(dates, DateType.DateEstAssigned, RS.IDS_ADM_DATE_EST_ASSIGNED, RS.INS_ADM_DATE_EST_ASSIGNED);

            if (xm8State.IsAvailable(AvailableEnum.DATERECEIVED) && !isHucLike)
                AddDate(dates, DateType.DateDelivered, RS.IDS_ADM_DATE_RECEIVED, RS.INS_ADM_DATE_RECEIVED);

            if (xm8State.IsAvailable(AvailableEnum.ENTERED) && !isHucLike)
                AddDate(dates, DateType.DateReceived, RS.IDS_ADM_DATE_ENTERED, RS.INS_ADM_DATE_ENTERED);

            if ((xm8State.IsAvailable(AvailableEnum.CONTACTED) || isAsgn) && !isHucLike)
                AddDate(dates, DateType.DateContacted, RS.IDS_ADM_DATE_CONTACTED, RS.INS_ADM_DATE_CONTACTED);

            if (xm8State.IsAvailable(AvailableEnum.AppointmentDate) && !isHucLike)
                AddDate(dates, DateType.DateAppointment, RS.IDS_ADM_DATE_APPOINTMENT, RS.INS_ADM_DATE_APPOINTMENT);

            if (xm8State.IsAvailable(AvailableEnum.INSPECTED) && !isHucLike)
                AddDate(dates, DateType.DateInspected, RS.IDS_ADM_DATE_INSPECTED, RS.INS_ADM_DATE_INSPECTED);

            if (xm8State.IsAvailable(AvailableEnum.JOBSTARTED) && !isHucLike)
                AddDate(dates, DateType.DateInspected, RS.IDS_ADM_DATE_JOB_BEGAN, RS.INS_ADM_DATE_JOB_BEGAN);

            if (xm8State.IsAvailable(AvailableEnum.ESTCOMPLETED) || isHucLike)
                AddDate(dates, DateType.DateReinspected, RS.IDS_ADM_DATE_EST_COMPLETED, RS.INS_ADM_DATE_EST_COMPLETED);

            if (xm8State.IsAvailable(AvailableEnum.JOBCOMPLETED) || isHucLike)
                AddDate(dates, DateType.DateSpecRecd, RS.IDS_ADM_DATE_JOB_COMPLETED, RS.INS_ADM_DATE_JOB_COMPLETED);

            if (xm8State.IsAvailable(AvailableEnum.CONTENTCOMPLETED) && !isHucLike)
                AddDate(dates, DateType.DateProcessed, RS.IDS_ADM_DATE_CONTENTS_COMPLETED, RS.INS_ADM_DATE_CONTENTS_COMPLETED);

            if (xm8State.IsAvailable(AvailableEnum.PROJECTEDSTART) && !isHucLike)
                AddDate(dates, DateType.ProjectedStart, RS.IDS_ADM_DATE_PROJECTED_START, RS.INS_ADM_DATE_PROJECTED_START);

            if (xm8State.IsAvailable(AvailableEnum.PROJECTEDCOMPLETE) && !isHucLike)
                AddDate(dates, DateType.ProjectedComplete, RS.IDS_ADM_DATE_PROJECTED_COMPLETE, RS.INS_ADM_DATE_PROJECTED_COMPLETE);

            return dates;
#endif
        }

        private static void AddDate(List<DateIdent> diList, DateType type, string labelId, string inspectionName)
        {
            var dtl = new DateIdent
                          {
                              Type = type,
                              Label = labelId,
                              InspectionName = inspectionName
                          };

            diList.Add(dtl);
        }
    }
}
