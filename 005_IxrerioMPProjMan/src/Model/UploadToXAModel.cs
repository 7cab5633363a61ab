/*
 * Carries the inputs for an upload to XA: the IXm8State, the schedules, the UploadToXAData, and
 * the schedulable resources and days documents. The constructor stores each argument as given,
 * without checking it, and the class has no other logic.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class UploadToXAModel : IModel
    {
        #region Constructors

        public UploadToXAModel(
            [NotNull] IXm8State xm8State,
            [NotNull] List<ScheduleDoc> schedules, 
            UploadToXAData data,
            [NotNull] SchedulableResourcesDoc resourceDoc,
            [NotNull] SchedulableDaysDoc daysDoc)
        {
            Schedules = schedules;
            Xm8State = xm8State;
            UploadToXAData = data;
            ResourceDoc = resourceDoc;
            DaysDoc = daysDoc;
        }

        #endregion

        #region Properties

        [NotNull]
        public List<ScheduleDoc> Schedules { get; set; }

        [NotNull]
        public IXm8State Xm8State { get; set; }

        [NotNull]
        public UploadToXAData UploadToXAData { get; set; }

        public SchedulableResourcesDoc ResourceDoc { get; set; }

        public SchedulableDaysDoc DaysDoc { get; set; }

        #endregion
    }
}
