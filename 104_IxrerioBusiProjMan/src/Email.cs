using System;
using System.Collections.Generic;
using System.Linq;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;

using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.Busi.ProjMan
{
    /// <summary>
    /// This class is used for creating schedule task emails.
    /// </summary>
    public class Email
    {
        #region

        /// <summary>
        /// Use this method to generate an email message for all active tasks.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="task"></param>
        /// <returns></returns>
        static public string GetAllActiveTasksEmailMessage(SchedulableResourceDoc resource, ScheduleTask task)
        {
            // create a ist of all the task names, so we can know if we've already added it.
            List<string> addedTasks = new List<string>();

            // begin message
            string message = string.Empty;

            // start group loop
            if (resource != null)
            {
                // strings contain: tag, break
                message += RS.PROJMAN_EMAIL_INTRO(resource.TagInfo.Tag.GetValue().ToString(), "\n\n", "\n");

                // Each pass of the outer loop emits one schedule group. A pass that adds no new
                // schedule name ends the loop, so each future schedule name is listed once.
                bool anotherTaskNameExists;
                string curSchedName;

                // strings contain: break, admin, tab, date, #hours, name, unit name, break
                do
                {
                    // get the first SchedulesResDoc
                    anotherTaskNameExists = false;
                    // Reset per pass so the first unseen schedule name found on this scan becomes
                    // the group for this pass.
                    curSchedName = string.Empty;
                    ScheduleTask scheduleTask;
                    if (resource.ScheduleTasks.GetFirst(out scheduleTask))
                    {
                        // start idividual line loop
                        do
                        {
                            // Only tasks starting now or later are listed; past tasks never open a
                            // group or add a line.
                            if (scheduleTask.StartDate.DateTime >= DateTime.Now)
                            {
                                // add scheduleTask
                                if (!addedTasks.Contains(scheduleTask.ScheduleName) && curSchedName.Length == 0)
                                {
                                    // Setting this forces one more full scan, so the last pass
                                    // always finds nothing new and ends the loop.
                                    anotherTaskNameExists = true;
                                    addedTasks.Add(scheduleTask.ScheduleName);
                                    curSchedName = scheduleTask.ScheduleName;
                                    message += "\n" + RS.PROJMAN_EMAIL_SCHEDULE(curSchedName, "\n\n");
                                }
                                // update scheduleTask
                                if (scheduleTask.ScheduleName.Equals(curSchedName))
                                {
                                    // add line
                                    message += "\t"
                                             + scheduleTask.StartDate.ToString()
                                             + " " + RS.SYSINFO_FOR + " "
                                             + ScheduleMisc.WorkHoursDoubleToString(scheduleTask.WorkHours)
                                             + " \"" + scheduleTask.Name + "\"" + "\n";
                                }
                            }
                        }
                        while (resource.ScheduleTasks.GetNext(ref scheduleTask));
                        // end idividual line loop
                    }
                }
                while (anotherTaskNameExists);
                // end group loop
            }
            // The closing text is always appended, even when the resource is null or no future
            // tasks were found.
            message += "\n" + RS.PROJMAN_EMAIL_THANK_YOU;

            return message;
         }

        #endregion

        #region

        /// <summary>
        /// Use this method to generate an email message for a task.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="scheduleTask"></param>
        /// <returns></returns>
        static public string GetTaskEmailMessage(SchedulableResourceDoc resource, ScheduleTask scheduleTask)
        {
            // begin message
            string message = string.Empty;
            // Unlike the all-tasks message, this one lists a single task regardless of its start
            // date, under its own schedule name.
            message += RS.PROJMAN_EMAIL_INTRO((string) resource.TagInfo.Tag.GetValue().ToString(), "\n\n", "\n\n");

            // strings contain: break, tab, admin, break
            // schedule title
            message += RS.PROJMAN_EMAIL_SCHEDULE(scheduleTask.ScheduleName, "\n\n");

            // strings contain: tab, date, #hours, name, unit name, break
            // start idividual line 
            message += "\t" + 
                     scheduleTask.StartDate.ToString() + " " + RS.SYSINFO_FOR + " " +
                     ScheduleMisc.WorkHoursDoubleToString(scheduleTask.WorkHours)
                     + " \"" + scheduleTask.Name + "\"" + "\n";

            message += "\n" + RS.PROJMAN_EMAIL_THANK_YOU;

            return message;
        }

        #endregion
    }
}
