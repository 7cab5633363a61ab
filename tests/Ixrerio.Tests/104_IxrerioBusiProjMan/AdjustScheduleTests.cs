/*
 * Checks that adjusting predecessors moves a dependent task past its predecessor's finish into the
 * next work day. The calendar has eight-hour days from 08:00, Monday to Friday, so each day's work
 * ends at 16:00.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class AdjustScheduleTests
    {
        [Fact]
        public void TaskWaitsForItsPredecessorAndStartsTheNextWorkDay()
        {
            // A work week of 8-hour days from 08:00, Monday to Friday.
            var days = new SchedulableDaysDoc();
            var start = new XWDateTime(2000, 1, 1, 8, 0, 0);
            days.MondayHours = days.TuesdayHours = days.WednesdayHours = days.ThursdayHours = days.FridayHours = 8;
            days.MondayStartTime = days.TuesdayStartTime = days.WednesdayStartTime = days.ThursdayStartTime = days.FridayStartTime = start;
            var resources = new SchedulableResourcesDoc();

            var schedule = new ScheduleDoc { Name = "Kitchen" };
            // 2 June 2025 is a Monday, so both tasks start at the beginning of a work day.
            var monday = new XWDateTime(2025, 6, 2, 8, 0, 0);
            var framing = new ScheduleTask { Name = "Framing", WorkHours = 8, StartDate = monday };
            var drywall = new ScheduleTask { Name = "Drywall", WorkHours = 8, StartDate = monday };
            AdjustSchedule.AddTask(schedule, "Rough-in", framing);
            AdjustSchedule.AddTask(schedule, "Rough-in", drywall);
            // Works out framing's finish from its start and its 8 work hours: 08:00 + 8 h = 16:00
            // the same day.
            AdjustSchedule.GetNextAvailableTime(framing, days, resources);
            drywall.Predecessors = framing.ID.ToString();

            // Drywall cannot start at 16:00 Monday because that day's hours are used up. It moves
            // to 08:00 Tuesday, and its 8 hours end at 16:00 Tuesday.
            AdjustSchedule.AdjustPredecessors(schedule, days, resources);

            Assert.Equal(new DateTime(2025, 6, 2, 16, 0, 0), framing.FinishDate.DateTime);
            Assert.Equal(new DateTime(2025, 6, 3, 8, 0, 0), drywall.StartDate.DateTime);
            Assert.Equal(new DateTime(2025, 6, 3, 16, 0, 0), drywall.FinishDate.DateTime);
        }
    }
}
