/*
 * Static schedule helpers. They convert durations and work hours to and from text built from
 * localized day, hour and minute labels, edit resource capabilities and user task lists, look up
 * task types and global tasks in stored data, find past-due milestones, and find the date range
 * covered by a schedule and its task baselines. The async lookups fetch stored bytes, load them
 * into a document and report through a callback, which gets an empty or false result when the
 * fetch or load fails. The sync and async critical-path methods share the overdue-milestone check.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjMan
{
	public class ScheduleMisc
	{
		/// <summary>
		/// GetPastDueMilestones compares task types to this exact value to find milestones.
		/// </summary>
		public const string MILESTONE_STRING = "Milestone";

		public static string TimeSpanToString(TimeSpan ts)
		{
			string retval = String.Empty;
			// A zero span gives an empty string. Seconds are never written, so a span shorter than
			// one minute also gives an empty string. For example, 1 hour 30 minutes has Days equal
			// to 0 and gives "1 <hours label> 30 <minutes label>".
			if (ts.Ticks == 0) return retval;

			if (ts.Days != 0)
				retval += String.Format("{0} {1}", ts.Days, RS.GLOBAL_DAYS);
			if (ts.Hours != 0)
			{
				retval += (retval.Length != 0) ? " " : String.Empty;
				retval += String.Format("{0} {1}", ts.Hours, RS.GLOBAL_HOURS);
			}
			if (ts.Minutes != 0)
			{
				retval += (retval.Length != 0) ? " " : String.Empty;
				retval += String.Format("{0} {1}", ts.Minutes, RS.GLOBAL_MINUTES);
			}
			return retval;
		}

		public static string WorkHoursDoubleToString(double workHours)
		{
			// The format keeps at most two decimals and drops trailing zeros, so 7.5 prints as 7.5
			// and 8.0 prints as 8.
			return String.Format("{0:0.##} {1}", workHours, RS.GLOBAL_HOURS);
		}

		/// <summary>
		/// Reads the number before the first occurrence of subStr and cuts str to the text after
		/// that label, so the next call sees only the rest. Returns 0 when the label is absent,
		/// leaving str unchanged, or when the number does not parse, in which case str has already
		/// been cut.
		/// </summary>
		private static int GetDurationNum(ref string str, string subStr)
		{
			if (!str.Contains(subStr)) return 0;

			int ret;

			try {
				int ind = str.IndexOf(subStr);
				string numStr = str.Substring(0, ind);
				str = str.Substring(ind + subStr.Length);
				numStr = numStr.Trim();
				ret = Convert.ToInt32(numStr);
			}
			catch
			{
				ret = 0;
			}
			return ret;
		}

		public static TimeSpan StringToTimeSpan(string str)
		{
			string workStr = str;
			if (workStr.Length == 0) return new TimeSpan();

			// The order matters because each call drops everything up to its label. Text holding 1
			// day, 4 hours and 30 minutes in that order gives 1, 4 and 30. Seconds are always 0.
			int numDays = GetDurationNum(ref workStr, RS.GLOBAL_DAYS);
			int numHours = GetDurationNum(ref workStr, RS.GLOBAL_HOURS);
			int numMins = GetDurationNum(ref workStr, RS.GLOBAL_MINUTES);
			return new TimeSpan(numDays, numHours, numMins, 0);
		}

		public static double WorkHoursStringToDouble(string workHours)
		{
			// Keeps the text up to and including the first space, so "7.5 hours" becomes "7.5 ".
			// TryParse accepts that trailing white space. With no space, ind is -1, the text
			// becomes empty and the result is 0.0.
			int ind = workHours.IndexOf(' ');
			workHours = workHours.Substring(0, ind + 1);
			double thisHours;
			return (Double.TryParse(workHours, out thisHours)) ? thisHours : 0.0;
		}

		public static bool AddResourceCapability(SchedulableResourcesDoc resources, TagDoc td, CapabilityDoc capability)
		{
			SchedulableResourceDoc resource;
			// Returns false only when no resource matches the tag. If a capability for the same
			// task already exists, it is left as is and the call still returns true.
			if (!resources.Get(td.Tag.ToString(), out resource)) return false;

			CapabilityDoc existing;
			if (!resource.Capabilities.Get(capability.Task, out existing))
			{
				resource.Capabilities.Add(capability);
			}
			return true;
		}

		public static bool RemoveResourceCapability(SchedulableResourcesDoc resources, TagDoc td, string taskType)
		{
			SchedulableResourceDoc resource;
			// The result is true whether or not the resource exists.
			if (!resources.Get(td.Tag.ToString(), out resource)) return true;

			resource.Capabilities.Remove(taskType);
			return true;
		}

		public static void UpdateUserTasks(string task, string type, ref UserScheduleTasks userTasks)
		{
			bool found = false;
			UserScheduleTask ust;
			if (userTasks.GetFirst(out ust))
			{
				do
				{
					if (task == ust.Name)
					{
						found = true;
						break;
					}
				} while (userTasks.GetNext(ref ust));
			}

			// A task is added only when no entry has the same name. An existing entry keeps its
			// type even when the given type differs.
			if (!found)
			{
				UserScheduleTask thisTask = new UserScheduleTask(task, type);
				userTasks.Add(thisTask);
			}
		}

		public static void GetUserTaskTypeAsync(IXm8State xm8State, string taskName, Action<string> onComplete)
		{
			UserScheduleTasks userTasks = null;
			XactDoc userDocsXD = new XactDoc();
			xm8State.CoreTables.UserData.GetAsync(xm8State.UserCode, UserDataType.ScheduleTask, (bool success, byte[] bytes) =>
			{
				// A failed fetch, null bytes or a failed load all report an empty string, which is
				// also what an unknown task name reports.
				if(!success || bytes == null || !userDocsXD.Load(bytes, true))
				{
					userDocsXD = new XactDoc();
					SysAction.RunAction(onComplete, string.Empty);
					return;
				}
				userTasks = new UserScheduleTasks();
				userTasks.CloneReferenceFrom(userDocsXD);
				string userTaskType;
				if (GetUserTaskType(userTasks, taskName, out userTaskType))
				{
					SysAction.RunAction(onComplete, userTaskType);
					return;
				}
				SysAction.RunAction(onComplete, string.Empty);
				return;
			});
		}

		public static bool GetUserTaskType(UserScheduleTasks userTasks, string taskName, out string type)
		{
			type = String.Empty;
			UserScheduleTask userTask;
			if (userTasks.GetFirst(out userTask))
			{
				do
				{
					if (taskName == userTask.Name)
					{
						type = userTask.Type;
						return true;
					}
				} while (userTasks.GetNext(ref userTask));
			}
			return false;
		}

		public static void GlobalTaskExistAsync(IXm8State xm8State, string taskName, Action<bool> onComplete)
		{
			SimpleItemsDoc globalTasks = new SimpleItemsDoc();
			XactDoc globalTasksXD = new XactDoc();
			xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.ScheduleTasks, (bool success, byte[] bytes) =>
			{
				// A failure to fetch or load reports false, the same result as a task that does
				// not exist.
				if(!success || bytes == null || !globalTasksXD.Load(bytes, true))
				{
					globalTasksXD = new XactDoc();
					SysAction.RunAction(onComplete, false);
					return;
				}
				globalTasks.CloneReferenceFrom(globalTasksXD);
				SysAction.RunAction(onComplete, globalTasks.Exist(taskName));
				return;
			});
		}

		/// <summary>
		/// Returns true when at least one of the seven days has nonzero hours. All zeros give
		/// false.
		/// </summary>
		public static bool ValidateAvailableWorkingDays(SchedulableDaysDoc scheduleableDaysDoc)
		{
			bool validated = false;

			if (scheduleableDaysDoc.MondayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.TuesdayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.WednesdayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.ThursdayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.FridayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.SaturdayHours != 0)
			{
				validated = true;
			}
			else if (scheduleableDaysDoc.SundayHours != 0)
			{
				validated = true;
			}
			return validated;
		}

		public static SchedulePhasesDoc GetPastDueMilestones(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc)
		{
			SchedulePhasesDoc pastDueMilestones = new SchedulePhasesDoc();
			if (schedulableDaysDoc.AutoPercentComplete)
			{
				return pastDueMilestones;   //milestones mean nothing if the progress is set automatically.
			}
			SchedulePhaseDoc segment;
			if (scheduleDoc.SchedulePhases.GetFirst(out segment))
			{
				do
				{
					ScheduleTask task;
					if (segment.GetFirst(out task))
					{
						do
						{
							// A task is copied only if it is a milestone, starts before new
							// XWDateTime(true), and is less than 100 percent complete. Copies are
							// grouped under a phase with the same name, which is created on first
							// use.
							if (task.Type == MILESTONE_STRING)
								if (task.StartDate < new XWDateTime(true))
									if (task.PercentComplete < 100)
									{
										SchedulePhaseDoc thisSegment = pastDueMilestones.FindOrCreatePhase(segment.Name);
										thisSegment.Add(new ScheduleTask(task));
									}
						} while (segment.GetNext(ref task));

					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref segment));
			}
			return pastDueMilestones;
		}

		/// <summary>
		/// Returns only the overdue-milestone message or an empty string. It also returns an empty
		/// string when the schedule or the schedulable days cannot be read.
		/// </summary>
		public static string GetCriticalPathString(IXm8State xm8State, string scheduleName)
		{
			string profileCode; XactDoc docAsIDoc;
			ScheduleDoc schedule = new ScheduleDoc();

			if (xm8State.CoreTables.InstanceData.Get(InstanceDataType.Schedule, scheduleName, out profileCode, out docAsIDoc))
			{
				schedule.CloneReferenceFrom(docAsIDoc);
				XactDoc docAsSD;
				SchedulableDaysDoc schedulableDays = new SchedulableDaysDoc();
				if (xm8State.CoreTables.InstanceData.Get(InstanceDataType.SchedulableDays, out docAsSD))
				{
					schedulableDays.CloneReferenceFrom(docAsSD);
					SchedulePhasesDoc pastDueMilestones = GetPastDueMilestones(schedule, schedulableDays);
					if (pastDueMilestones.Count > 0)
					{
						return RS.OVERDUE_MILESTONES_EXISTS;
					}
				}
			}

			return string.Empty;
		}

		public static void GetCriticalPathStringAsync([NotNull] IXm8State xm8State, [NotNull] string scheduleName, [NotNull] Action<string> onComplete)
		{
			IInstanceData tables = xm8State.CoreTables.InstanceData;
			// The schedulable days are fetched only after the schedule loads. Every branch calls
			// onComplete directly, so it must not be null.
			tables.GetAsync(InstanceDataType.Schedule, scheduleName, (bool schedCompleted, string description, byte[] bytes) =>
			{
				ScheduleDoc schedule = new ScheduleDoc();
				if (!schedCompleted || bytes == null || !schedule.Load(bytes, true))
				{
					onComplete(string.Empty);
					return;
				}
				tables.GetAsync(InstanceDataType.SchedulableDays, (bool schedDaysComplete, byte[] days) =>
				{
					SchedulableDaysDoc schedulableDays = new SchedulableDaysDoc();
					if (!schedDaysComplete || days == null || !schedulableDays.Load(days, true))
					{
						onComplete(string.Empty);
						return;
					}
					SchedulePhasesDoc pastDueMilestones = GetPastDueMilestones(schedule, schedulableDays);
					onComplete(pastDueMilestones.Count > 0 ? RS.OVERDUE_MILESTONES_EXISTS : string.Empty);
					return;
				});
			});
		}

		public static XWDateTime GetEarliestBaselineOrStartDate(ScheduleDoc schedule)
		{
			// Starts from the largest date so any real date replaces it. It keeps the earliest
			// baseline start among tasks with a baseline set, then uses the schedule start if that
			// is earlier. For example, baseline starts on days 3 and 1 with a schedule start on
			// day 5 give day 1.
			DateTime maxTime = DateTime.MaxValue;
			XWDateTime earliestDate = new XWDateTime(maxTime.Year, maxTime.Month, maxTime.Day);

			System.Collections.Generic.List<ScheduleTask> allTasks = schedule.GetAllTasks();
			foreach (ScheduleTask task in allTasks)
			{
				if (AdjustSchedule.IsBaseLineSet(task))
				{
					if (task.BaseLineStart < earliestDate)
					{
						earliestDate = new XWDateTime(task.BaseLineStart);
					}
				}
			}

			if (schedule.StartDate < earliestDate)
			{
				earliestDate = new XWDateTime(schedule.StartDate);
			}

			return earliestDate;
		}

		public static XWDateTime GetLatestBaselineOrFinishDate(ScheduleDoc schedule)
		{
			// Mirrors the earliest-date search. It starts from the smallest date, keeps the latest
			// baseline finish among tasks with a baseline, then uses the schedule finish if that
			// is later.
			DateTime minTime = DateTime.MinValue;
			XWDateTime latestDate = new XWDateTime(minTime.Year, minTime.Month, minTime.Day);

			System.Collections.Generic.List<ScheduleTask> allTasks = schedule.GetAllTasks();
			foreach (ScheduleTask task in allTasks)
			{
				if (AdjustSchedule.IsBaseLineSet(task))
				{
					if (task.BaseLineFinish > latestDate)
					{
						latestDate = new XWDateTime(task.BaseLineFinish);
					}
				}
			}

			if (schedule.FinishDate > latestDate)
			{
				latestDate = new XWDateTime(schedule.FinishDate);
			}

			return latestDate;
		}
	}
}
