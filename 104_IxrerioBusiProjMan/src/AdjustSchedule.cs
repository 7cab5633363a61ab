/*
 * Computes project task dates from work-day settings, holidays, per-task custom work days, delays,
 * resource crew size and capability adjustment, and resource vacations, then flags scheduling
 * conflicts. Edits to start, finish, hours, predecessors, resource or delay change a ScheduleTask
 * in place. RebuildSchedule then recomputes the listed tasks and their descendants, pushes
 * dependents past their predecessors and reruns the validations. GetNextAvailableTime does the
 * date calculation and also mirrors each task into its resource's ScheduleTasks list, which the
 * overscheduling check reads across schedules. Further members compute percent complete, set
 * baselines and merge schedules, remapping predecessor IDs by phase and task name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjMan
{
	/// <summary>
	/// All members are static and work on the documents passed in, so state lives in those
	/// documents and not in this class. Methods change their arguments in place; IsOverScheduled
	/// builds copies with the copy constructors before trying out an assignment.
	/// </summary>
	public class AdjustSchedule
	{
		#region Private Static Variables

		/// <summary>
		/// PREDECESSOR_DELIMITER is a const, so it is inlined here even though it is declared
		/// further down; a static readonly field declared later would still hold its default when
		/// this initializer runs.
		/// </summary>
		private static readonly Char[] DELIMITER_ARRAY = new Char[] { AdjustSchedule.PREDECESSOR_DELIMITER };
		/// <summary>
		/// A calendar day of 24 hours, used to step dates one day at a time whatever the work hours
		/// of that day.
		/// </summary>
		private static readonly TimeSpan TIMESPAN_ONE_DAY = new TimeSpan(1, 0, 0, 0);
		/// <summary>
		/// Threshold for the carry-over rule in GetNextAvailableTime, and the length of the window
		/// that DoesResourceHaveVacationDuringCarryOverTime inspects.
		/// </summary>
		private static readonly TimeSpan TIMESPAN_ONE_HOUR = new TimeSpan(1, 0, 0);
		private static readonly TimeSpan TIMESPAN_ZERO = new TimeSpan(0);

		/// <summary>
		/// Predecessors are stored on each task as one string of IDs joined by this character, for
		/// example "2,5,9".
		/// </summary>
		private const Char PREDECESSOR_DELIMITER = ',';

		#endregion

		#region Public Static Methods

		#region Task Select Logic

		/// <summary>
		/// Stores the delay on the task, then takes one of three follow-ups. With moveAllForward,
		/// the same delay is copied to every other task without predecessors, and their IDs are
		/// appended to tasksToReschedule for the caller to rebuild. Without applyToDescendants, the
		/// task is rescheduled at once and dependents that would now overlap it lose it as a
		/// predecessor. With applyToDescendants alone, only the delay is stored. An unknown taskID
		/// leaves everything unchanged.
		/// </summary>
		public static void SetTaskDelay(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, Int32 taskID, Int32 delayDays, Int32 delayHours, Boolean applyToDescendants,
										Boolean moveAllForward, ref List<Int32> tasksToReschedule)
		{
			ScheduleTask selectedTask;
			if (!scheduleDoc.GetTaskByID(taskID, out selectedTask))
			{
				return;
			}

			// A delay of 1 day 4 hours becomes a TimeSpan of 28 hours. GetNextAvailableTime later
			// counts its day part at the start day's work hours, so on an 8-hour day it adds 12
			// hours.
			selectedTask.Delay = new TimeSpan(delayDays, delayHours, 0, 0);
			selectedTask.AllowConflict = false;

			if (moveAllForward)
			{
				AdjustSchedule.SetDelayOnAllBaseTasks(scheduleDoc, delayDays, delayHours, taskID, ref tasksToReschedule);
			}
			else if (!applyToDescendants)
			{
				AdjustSchedule.RemoveAsPredecessorIfInViolation(scheduleDoc, taskID, selectedTask, schedulableDaysDoc, schedulableResourcesDoc);
			}
		}

		#endregion

		#region Suggested Resource Logic

		/// <summary>
		/// For every task, tries the resources able to do its type in the order
		/// GetTopRatedResources returns them. It assigns the first one that has no vacation during
		/// the task and whose assignment would not raise a new overscheduling flag; a task keeps
		/// its current resource when no candidate passes. Returns true when at least one assignment
		/// was made. Each IsOverScheduled call copies the documents and rebuilds the whole
		/// schedule, so the cost grows with tasks times candidates.
		/// </summary>
		public static Boolean SuggestResources(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc, SchedulableDaysDoc schedulableDaysDoc)
		{
			SchedulableResourceDoc resource;
			Boolean result = false;

			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask scheduleTask in scheduleTasks)
			{
				List<ResourceAbility> resourceAbilities = AdjustSchedule.GetTopRatedResources(schedulableResourcesDoc, scheduleTask.Type);
				foreach (ResourceAbility resourceAbility in resourceAbilities)
				{
					resource = resourceAbility.Resource;

					if (!AdjustSchedule.IsOnVacation(scheduleTask, resource, schedulableDaysDoc) && !AdjustSchedule.IsOverScheduled(scheduleDoc, resource, scheduleTask, schedulableDaysDoc, schedulableResourcesDoc))
					{
						AdjustSchedule.ResourceChanged(scheduleDoc, schedulableResourcesDoc, scheduleTask.ID, resource.ID);
						result = true;
						// Stop at the first acceptable resource, which is the earliest in the
						// ranked list.
						break;
					}
				}
			}

			return result;
		}

		#endregion

		#region Predecessor Logic

		/// <summary>
		/// Pushes each task that has predecessors so it starts no earlier than the latest finish
		/// among them. The shared tasksChecked list records tasks already settled, so each task is
		/// moved at most once per call, even when several dependents share it.
		/// </summary>
		public static void AdjustPredecessors(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			List<Int32> tasksChecked = new List<Int32>();

			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask scheduleTask in scheduleTasks)
			{
				if (!tasksChecked.Contains(scheduleTask.ID) && scheduleTask.Predecessors.Length != 0)
				{
					AdjustSchedule.RecAdjustPredecessors(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc, tasksChecked, scheduleTask);
				}
			}
		}

		/// <summary>
		/// Returns the task's finish after settling it. Tasks without predecessors, or already in
		/// tasksChecked, are returned unchanged. Otherwise each existing predecessor is settled
		/// first, and the latest finish beyond the current start becomes the new start. A task is
		/// marked checked only after its predecessors, so the recursion ends only when predecessor
		/// chains are acyclic. Starts only ever move later, never earlier.
		/// </summary>
		private static XWDateTime RecAdjustPredecessors(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, List<Int32> tasksChecked, ScheduleTask currentTask)
		{
			if (currentTask.Predecessors.Length == 0 || tasksChecked.Contains(currentTask.ID))
			{
				return currentTask.FinishDate;
			}

			XWDateTime newStartTime = new XWDateTime(currentTask.StartDate.DateTime);
			List<Int32> taskIDs = AdjustSchedule.ConvertPredecessorStringToList(currentTask.Predecessors);
			foreach (Int32 taskID in taskIDs)
			{
				ScheduleTask tempTask;
				if (scheduleDoc.GetTaskByID(taskID, out tempTask))
				{
					// Depth first: a predecessor's finish is final before it is compared, so a
					// chain A after B after C settles in a single pass.
					XWDateTime finishTime = AdjustSchedule.RecAdjustPredecessors(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc, tasksChecked, tempTask);

					if (finishTime > newStartTime)
					{
						newStartTime = finishTime;
					}
				}
			}

			if (newStartTime > currentTask.StartDate)
			{
				currentTask.StartDate = new XWDateTime(newStartTime.DateTime);
				// A start derived from predecessors is no longer manual, so a later rebuild may
				// reset it to the schedule start.
				currentTask.ManualSetStartDate = false;
				AdjustSchedule.GetNextAvailableTime(currentTask, schedulableDaysDoc, schedulableResourcesDoc);

				// If the predecessor ended exactly at the end of a work day, no hours remain on
				// that day. For example, with an 8:00 to 16:00 day and a predecessor finishing at
				// 16:00, the task moves to 8:00 on the next day that has work hours and its finish
				// is recomputed. Tasks with zero work hours stay at the predecessor's finish.
				if (AdjustSchedule.GetHoursScheduled(currentTask, currentTask.StartDate, schedulableDaysDoc).Ticks == 0
					&& currentTask.WorkHours > 0)
				{
					currentTask.StartDate = currentTask.StartDate.AddDays(1);
					AdjustSchedule.ResetStartDateStartTime(currentTask, schedulableDaysDoc);
					AdjustSchedule.SkipHolidaysAndNonWorkDaysStartDate(currentTask, schedulableDaysDoc);
					AdjustSchedule.GetNextAvailableTime(currentTask, schedulableDaysDoc, schedulableResourcesDoc);
				}
			}

			tasksChecked.Add(currentTask.ID);
			return currentTask.FinishDate;
		}
		#endregion

		#region Test for Overscheduling

		/// <summary>
		/// Collects overlapping tasks from every resource's task list, then sets
		/// ResourceOverscheduled on the matching tasks of this schedule. Resource lists can hold
		/// tasks of other schedules, so the schedule-name filter keeps the flags local. The flag is
		/// set on the instance fetched by ID from scheduleDoc rather than on the resource's entry.
		/// Milestones are never flagged, and flags are only set here, never cleared.
		/// </summary>
		public static void ValidateOverscheduling(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc, SchedulableDaysDoc schedulableDaysDoc)
		{
			SchedulableResourceDoc schedulableResourceDoc;
			ScheduleTask task;
			List<ScheduleTask> overschedulingTasks = new List<ScheduleTask>();

			if (schedulableResourcesDoc.GetFirst(out schedulableResourceDoc))
			{
				do
				{
					AdjustSchedule.CheckForOverScheduling(scheduleDoc, schedulableResourceDoc, schedulableDaysDoc, ref overschedulingTasks);
				} while (schedulableResourcesDoc.GetNext(ref schedulableResourceDoc));
			}

			String scheduleName = scheduleDoc.Name;
			foreach (ScheduleTask overschedulingTask in overschedulingTasks)
			{
				if (overschedulingTask.ScheduleName == scheduleName && overschedulingTask.Type != "Milestone" && scheduleDoc.GetTaskByID(overschedulingTask.ID, out task))
				{
					task.ResourceOverscheduled = true;
				}
			}
		}

		#endregion

		#region Test for Missing Resources

		/// <summary>
		/// Flags tasks whose resource tag says a resource is assigned but whose ResourceID matches
		/// no resource in the document; a ResourceID of 0 is not flagged.
		/// </summary>
		public static void ValidateResourceExist(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (var task in scheduleTasks)
			{
				if (AdjustSchedule.IsResourceAssigned(task, schedulableResourcesDoc))
				{
					var resource = AdjustSchedule.GetResource(schedulableResourcesDoc, task.ResourceID);
					if (resource == null && task.ResourceID != 0)
					{
						task.ResourceDoesntExist = true;
					}
				}
			}
		}

		#endregion

		#region Clear Flags

		/// <summary>
		/// Resets the three conflict flags on every task. RebuildSchedule calls it before the
		/// validations so that flags from an earlier pass do not survive.
		/// </summary>
		public static void ClearAllFlags(ScheduleDoc scheduleDoc)
		{
			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (var task in scheduleTasks)
			{
				task.ResourceOverscheduled = false;
				task.ResourceOnVacation = false;
				task.ResourceDoesntExist = false;
			}
		}

		#endregion

		#region Rebuild Schedule Display

		/// <summary>
		/// Recomputes dates and conflict flags; a schedule with no start date is left untouched.
		/// When tasksToReschedule is given, it is first extended in place with all descendants.
		/// Each listed task then restarts at the schedule start, unless it has a manual start on or
		/// after that start. Afterwards every task is pushed past its predecessors, and the
		/// overscheduling and missing-resource checks run. A null list skips the per-task reset but
		/// still runs those later steps.
		/// </summary>
		public static void RebuildSchedule([NotNull] ScheduleDoc scheduleDoc, [NotNull] SchedulableDaysDoc schedulableDaysDoc, [NotNull] SchedulableResourcesDoc schedulableResourcesDoc, [CanBeNull] List<Int32> tasksToReschedule)
		{
			if (scheduleDoc.StartDate == XWDateTime.MinValue)
			{
				return;
			}

			if (tasksToReschedule != null)
			{
				// This changes the caller's list. Descendants have to be reset too, because
				// AdjustPredecessors can only push tasks later and would never bring them back
				// after a predecessor moves earlier.
				AdjustSchedule.GetAllDescendents(scheduleDoc, ref tasksToReschedule);

				ScheduleTask task;
				foreach (Int32 taskID in tasksToReschedule)
				{
					if (scheduleDoc.GetTaskByID(taskID, out task))
					{
						// A manual start earlier than the schedule start is also replaced, so no
						// listed task begins before the schedule.
						if (!task.ManualSetStartDate || task.StartDate < scheduleDoc.StartDate)
						{
							task.StartDate = new XWDateTime(scheduleDoc.StartDate.DateTime);
							task.ManualSetStartDate = false;
						}

						XWDateTime oldFinishDate = new XWDateTime(task.FinishDate.DateTime);
						AdjustSchedule.GetNextAvailableTime(task, schedulableDaysDoc, schedulableResourcesDoc);

						// The first pass may run with ManualSetFinishDate still set, which skips
						// crew scaling and the carry-over rule. If the finish moved anyway, the
						// manual finish is dropped and the calculation repeated with both applied.
						if (oldFinishDate.Ticks != task.FinishDate.Ticks)
						{
							task.ManualSetFinishDate = false;
							AdjustSchedule.GetNextAvailableTime(task, schedulableDaysDoc, schedulableResourcesDoc);
						}
					}
				}
			}

			// Order matters: flags are cleared first, dates are finalized by AdjustPredecessors,
			// and only then are overlaps and missing resources checked against those final dates.
			ClearAllFlags(scheduleDoc);
			AdjustSchedule.AdjustPredecessors(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc);
			AdjustSchedule.ValidateOverscheduling(scheduleDoc, schedulableResourcesDoc, schedulableDaysDoc);
			AdjustSchedule.ValidateResourceExist(scheduleDoc, schedulableResourcesDoc);
		}

		#endregion

		#region OTL_EditSchedule ListAction Logic

		/// <summary>
		/// Finds the phase by name, creating it if absent, and delegates to the overload below.
		/// </summary>
		public static void AddTask(ScheduleDoc scheduleDoc, String phaseName, ScheduleTask task)
		{
			SchedulePhaseDoc schedulePhaseDoc = scheduleDoc.FindOrCreatePhase(phaseName);
			AddTask(scheduleDoc, schedulePhaseDoc, task);
		}

		/// <summary>
		/// Gives the task a fresh ID from the schedule and stamps it with the schedule and phase
		/// names. Overlap checks and resource lists use these to identify it, and any previous ID
		/// on the task is overwritten.
		/// </summary>
		public static void AddTask(ScheduleDoc scheduleDoc, SchedulePhaseDoc phaseDoc, ScheduleTask task)
		{
			task.ID = scheduleDoc.NextID();
			task.ScheduleName = scheduleDoc.Name;
			task.PhaseName = phaseDoc.Name;
			phaseDoc.Add(task);
		}

		public static void ChangeName(ScheduleDoc scheduleDoc, String taskName, Int32 ID)
		{
			ScheduleTask selectedTask;
			if (scheduleDoc.GetTaskByID(ID, out selectedTask))
			{
				selectedTask.Name = taskName;
			}
		}

		/// <summary>
		/// Sets a manual start and clears any delay. If the date is a working day but outside its
		/// hours, a custom work day for that date is created or overwritten, stretching the day to
		/// begin at or run until the chosen time. If the date has no work hours,
		/// CreateCustomDayBasedOnStartTime makes a custom day from the previous working day and
		/// calls this method again, which then takes the first branch. The finish is not recomputed
		/// here.
		/// </summary>
		public static void ChangeStartDate(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, XWDateTime date, Int32 ID)
		{
			ScheduleTask selectedTask;
			if (scheduleDoc.GetTaskByID(ID, out selectedTask))
			{
				selectedTask.StartDate = new XWDateTime(date.DateTime);
				selectedTask.ManualSetStartDate = true;
				selectedTask.Delay = AdjustSchedule.TIMESPAN_ZERO;
				selectedTask.AllowConflict = false;

				if (AdjustSchedule.GetWorkDayHours(selectedTask, date, schedulableDaysDoc, true).Ticks != 0)
				{
					if (AdjustSchedule.IsBeforeWorkStartTime(selectedTask, date, schedulableDaysDoc))
					{
						CreateCustomWorkDayBeforeWorkDayHours(selectedTask, date, schedulableDaysDoc);
					}
					else if (AdjustSchedule.IsAfterWorkEndTime(selectedTask, date, schedulableDaysDoc))
					{
						CreateCustomWorkDayAfterWorkDayHours(selectedTask, date, schedulableDaysDoc);
					}
				}
				else
				{
					AdjustSchedule.CreateCustomDayBasedOnStartTime(scheduleDoc, ID, selectedTask, date, schedulableDaysDoc);
				}
			}
		}

		/// <summary>
		/// Sets a manual finish and clears any delay, then fits the finish time into the work day
		/// the same way ChangeStartDate does for starts. WorkHours is then recalculated from the
		/// hours scheduled on each day between start and finish, so the effort follows the chosen
		/// finish. On a day without work hours, CreateCustomWorkDayBasedOnFinishTime re-enters this
		/// method, which already recomputes WorkHours, so this call returns.
		/// </summary>
		public static void ChangeFinishDate(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, XWDateTime date, Int32 ID)
		{
			ScheduleTask selectedTask;
			if (scheduleDoc.GetTaskByID(ID, out selectedTask))
			{
				selectedTask.FinishDate = new XWDateTime(date.DateTime);
				selectedTask.ManualSetFinishDate = true;
				selectedTask.Delay = TIMESPAN_ZERO;
				selectedTask.AllowConflict = false;

				if (AdjustSchedule.GetWorkDayHours(selectedTask, date, schedulableDaysDoc, true).Ticks != 0)
				{
					if (AdjustSchedule.IsBeforeWorkStartTime(selectedTask, date, schedulableDaysDoc))
					{
						CreateCustomWorkDayBeforeWorkDayHours(selectedTask, date, schedulableDaysDoc);
					}
					else if (AdjustSchedule.IsAfterWorkEndTime(selectedTask, date, schedulableDaysDoc))
					{
						CreateCustomWorkDayAfterWorkDayHours(selectedTask, date, schedulableDaysDoc);
					}
				}
				else
				{
					AdjustSchedule.CreateCustomWorkDayBasedOnFinishTime(scheduleDoc, ID, selectedTask, date, schedulableDaysDoc, schedulableResourcesDoc);
					return;
				}

				Double hoursAdjustment = AdjustSchedule.AdjustWorkHoursForManualFinishDate(selectedTask, schedulableDaysDoc);
				selectedTask.WorkHours = hoursAdjustment;
			}
		}

		/// <summary>
		/// Only stores the hours and resets AllowConflict; no dates are recomputed here.
		/// </summary>
		public static void WorkHoursChanged(ScheduleDoc scheduleDoc, Double workHours, Int32 ID)
		{
			ScheduleTask selectedTask;
			if (scheduleDoc.GetTaskByID(ID, out selectedTask))
			{
				selectedTask.WorkHours = workHours;
				selectedTask.AllowConflict = false;
			}
		}

		/// <summary>
		/// Parses a comma-separated list and keeps only entries that are integers, are not the task
		/// itself, name an existing task, and do not already depend on this task directly or
		/// transitively, since that would form a cycle. Rejected entries set allValid to false, but
		/// the valid ones are still applied. Returns true only when the sorted result differs from
		/// the stored string. Example: for task 7, the input "5,x,7,2" drops x and 7, sets allValid
		/// false and stores "2,5".
		/// </summary>
		public static Boolean PredecessorsChanged(ScheduleDoc scheduleDoc, String predecessors, Int32 ID, out Boolean allValid)
		{
			allValid = true;
			ScheduleTask selectedTask;
			if (scheduleDoc.GetTaskByID(ID, out selectedTask))
			{
				selectedTask.AllowConflict = false;
				List<Int32> correctedPreds = new List<int>();
				String[] preds = predecessors.Split(AdjustSchedule.DELIMITER_ARRAY, StringSplitOptions.RemoveEmptyEntries);
				Int32 correctedID;
				ScheduleTask correctedTask;

				foreach (String pred in preds)
				{
					// Int32.TryParse with default styles accepts surrounding spaces, so "2, 5" is
					// read as 2 and 5.
					if (Int32.TryParse(pred, out correctedID) && correctedID != ID
						&& scheduleDoc.GetTaskByID(correctedID, out correctedTask) && !AdjustSchedule.GetAllScheduleTaskPredecessors(scheduleDoc, correctedTask).Contains(ID))
					{
						correctedPreds.Add(correctedID);
					}
					else
					{
						allValid = false;
					}
				}

				String sortedPreds = AdjustSchedule.GetSortedPredecessors(correctedPreds);
				if (selectedTask.Predecessors != sortedPreds)
				{
					selectedTask.Predecessors = sortedPreds;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reassigns a task and keeps the resources' task lists in step: the entry with the same
		/// schedule name and ID is removed from the old resource, and the live task is added to the
		/// new one. A task with an empty start date skips the list updates and only gets the new
		/// ResourceID. SysConstants.NEW_XID stands for no resource on either side. Returns false
		/// only when the ID is not in the schedule.
		/// </summary>
		public static Boolean ResourceChanged(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc, Int32 ID, Int64 newResourceID)
		{
			ScheduleTask task;
			if (!scheduleDoc.GetTaskByID(ID, out task))
			{
				return false;
			}

			if (task.StartDate.IsEmpty)
			{
				task.ResourceID = newResourceID;
				return true;
			}

			SchedulableResourceDoc originalResource = SysConstants.NEW_XID == task.ResourceID ? null : AdjustSchedule.GetResource(schedulableResourcesDoc, task.ResourceID);
			SchedulableResourceDoc newResource = SysConstants.NEW_XID == newResourceID ? null : AdjustSchedule.GetResource(schedulableResourcesDoc, newResourceID);

			task.AllowConflict = false;
			ScheduleTask scheduleTask;
			if (originalResource != null && originalResource.ScheduleTasks.GetFirst(out scheduleTask))
			{
				do
				{
					if (scheduleTask.ScheduleName == task.ScheduleName && scheduleTask.ID == task.ID)
					{
						originalResource.ScheduleTasks.Remove(scheduleTask);
						break;
					}
				} while (originalResource.ScheduleTasks.GetNext(ref scheduleTask));
			}

			if (newResource != null)
			{
				newResource.ScheduleTasks.Add(task);
			}

			task.ResourceID = newResourceID;
			return true;
		}

		/// <summary>
		/// Deletes the task with the given ID. It first removes the ID from every task's
		/// predecessors, then removes the task from its phase, and from its resource's task list
		/// when one is assigned. Phases found empty during the walk are removed as well. The inner
		/// loops break right after a removal, since the collections are being walked with GetFirst
		/// and GetNext.
		/// </summary>
		public static void TaskDeleted(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc, Int32 ID)
		{
			ScheduleTask task;
			SchedulePhaseDoc phase;
			if (scheduleDoc.SchedulePhases.GetFirst(out phase))
			{
				do
				{
					if (phase.GetFirst(out task))
					{
						do
						{
							if (task.ID == ID)
							{
								AdjustSchedule.removeDependencyToTask(scheduleDoc, ID);
								phase.Remove(task);
								if (!AdjustSchedule.IsResourceAssigned(task, schedulableResourcesDoc))
								{
									break;
								}

								SchedulableResourceDoc resourceDoc = AdjustSchedule.GetResource(schedulableResourcesDoc, task.ResourceID);
								ScheduleTask scheduleTask;
								Boolean found = false;
								if (resourceDoc != null && resourceDoc.ScheduleTasks.GetFirst(out scheduleTask))
								{
									do
									{
										if (scheduleTask.ID == ID)
										{
											resourceDoc.ScheduleTasks.Remove(scheduleTask);
											found = true;
										}

										if (found)
										{
											break;
										}
									} while (resourceDoc.ScheduleTasks.GetNext(ref scheduleTask));
								}

								break;
							}
						} while (phase.GetNext(ref task));

						// This check runs for each phase visited, so an empty phase is dropped
						// too, not only the phase that held the task.
						if (!phase.GetFirst(out task))
						{
							scheduleDoc.SchedulePhases.Remove(phase);
						}
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phase));
			}
		}

		/// <summary>
		/// Lookup that tolerates a null schedule; returns null for a null schedule or an unknown
		/// ID.
		/// </summary>
		public static ScheduleTask GetSelectedTaskFromSchedule(ScheduleDoc scheduleDoc, Int32 taskID)
		{
			if (scheduleDoc != null)
			{
				ScheduleTask scheduleTask;
				if (scheduleDoc.GetTaskByID(taskID, out scheduleTask))
				{
					return scheduleTask;
				}
			}

			return null;
		}

		#endregion

		#region AdjustSchedule API

		/// <summary>
		/// Loads the named schedule from instance data into a new ScheduleDoc through
		/// CloneReferenceFrom, and returns null when instance data has no such schedule.
		/// </summary>
		[NotNull]
		public static ScheduleDoc GetScheduleByName([NotNull] IXm8State xm8State, [NotNull] String scheduleName)
		{
			XactDoc schedule;
			String creator;
			ScheduleDoc result = new ScheduleDoc();
			if (xm8State.CoreTables.InstanceData.Get(InstanceDataType.Schedule, scheduleName, out creator, out schedule))
			{
				result.CloneReferenceFrom(schedule);
				return result;
			}

			return null;
		}

		/// <summary>
		/// Returns the saved bytes of each named schedule; the names are wrapped in a new
		/// ObservableCollection for the GetList call.
		/// </summary>
		[NotNull]
		public static IEnumerable<Byte[]> GetSchedulesByName([NotNull] IXm8State xm8State, [NotNull] IEnumerable<String> scheduleNames)
		{
			return xm8State.CoreTables.InstanceData.GetList(InstanceDataType.Schedule, new ObservableCollection<String>(scheduleNames));
		}

		/// <summary>
		/// Asynchronous form of GetSchedulesByName. With no callback nothing is requested, since
		/// there would be nowhere to deliver the result.
		/// </summary>
		public static void GetSchedulesByNameAsync([NotNull] IXm8State xm8State, [NotNull] IEnumerable<String> scheduleNames, [NotNull] Action<IEnumerable<Byte[]>> onComplete)
		{
			if (onComplete == null)
			{
				return;
			}

			xm8State.CoreTables.InstanceData.GetListAsync(InstanceDataType.Schedule, new ObservableCollection<String>(scheduleNames), (byteArrays) => onComplete.Invoke(byteArrays));
		}

		/// <summary>
		/// Parses a predecessor string and silently drops empty and non-numeric entries. For
		/// example "3,,x,5" gives [3, 5], and an empty string gives an empty list.
		/// </summary>
		public static List<Int32> ConvertPredecessorStringToList(String predecessors)
		{
			List<Int32> result = new List<Int32>();
			String[] preds = predecessors.Split(new Char[] { AdjustSchedule.PREDECESSOR_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
			Int32 predID;
			foreach (String pred in preds)
			{
				if (Int32.TryParse(pred, out predID))
				{
					result.Add(predID);
				}
			}

			return result;
		}

		/// <summary>
		/// Joins any sequence with the delimiter, using each element's ToString: [2, 5, 9] becomes
		/// "2,5,9", and an empty sequence becomes an empty string. The first element is written
		/// without a leading delimiter and every later one with it.
		/// </summary>
		public static String ConvertPredecessorListToString(System.Collections.IEnumerable predecessors)
		{
			String result = String.Empty;
			Object temp;

			System.Collections.IEnumerator enumerator = predecessors.GetEnumerator();
			enumerator.Reset();
			if (enumerator.MoveNext())
			{
				temp = enumerator.Current;
				result = temp.ToString();

				while (enumerator.MoveNext())
				{
					temp = enumerator.Current;
					result += AdjustSchedule.PREDECESSOR_DELIMITER + temp.ToString();
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the transitive predecessor IDs of a task, breadth first. The list grows while it
		/// is walked by index, so IDs appended later are expanded too, and the Contains check stops
		/// duplicates and keeps cycles from looping forever. Example: A has predecessor B, B has C
		/// and C has none, so A yields [B, C]. IDs that name no task stay in the result but are not
		/// expanded.
		/// </summary>
		public static List<Int32> GetAllScheduleTaskPredecessors(ScheduleDoc scheduleDoc, ScheduleTask scheduleTask)
		{
			List<Int32> preds = AdjustSchedule.ConvertPredecessorStringToList(scheduleTask.Predecessors);

			for (Int32 i = 0; i < preds.Count; i++)
			{
				// The scheduleTask parameter is reused as the out variable here; the starting task
				// is no longer needed after the first parse.
				if (scheduleDoc.GetTaskByID(preds[i], out scheduleTask))
				{
					List<Int32> morePreds = AdjustSchedule.ConvertPredecessorStringToList(scheduleTask.Predecessors);
					foreach (Int32 predID in morePreds)
					{
						if (!preds.Contains(predID))
						{
							preds.Add(predID);
						}
					}
				}
			}

			return preds;
		}

		/// <summary>
		/// Depth-first search for originalTask among the predecessors reachable from currentTask;
		/// true means the chain leads back to it. It keeps no visited set, so it ends only if every
		/// cycle in those chains passes through originalTask.
		/// </summary>
		private static Boolean HaveCircularPredecessors(ScheduleTask originalTask, ScheduleTask currentTask, ScheduleDoc scheduleDoc)
		{
			if (currentTask.Predecessors.Length == 0)
			{
				return false;
			}

			List<Int32> taskIDs = AdjustSchedule.ConvertPredecessorStringToList(currentTask.Predecessors);
			if (taskIDs.Contains(originalTask.ID))
			{
				return true;
			}

			ScheduleTask tempTask;
			foreach (Int32 taskID in taskIDs)
			{
				if (scheduleDoc.GetTaskByID(taskID, out tempTask) && AdjustSchedule.HaveCircularPredecessors(originalTask, tempTask, scheduleDoc))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Sorts the given list in place, so the caller's list order changes, then joins it: [5, 2]
		/// becomes "2,5". Sorted strings make the comparison in PredecessorsChanged independent of
		/// input order.
		/// </summary>
		public static String GetSortedPredecessors(List<Int32> predecessors)
		{
			predecessors.Sort();
			return AdjustSchedule.ConvertPredecessorListToString(predecessors);
		}

		/// <summary>
		/// A custom work day for the date takes priority, and its Start is returned as stored.
		/// Otherwise the configured start time for that weekday is moved onto the given date,
		/// keeping only hour, minute and second. When the weekday has no start time, the empty
		/// value is returned unchanged.
		/// </summary>
		public static XWDateTime GetWorkDayStartTime(ScheduleTask scheduleTask, XWDateTime day, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime result = new XWDateTime(XWDateTime.MinValue);

			CustomWorkDay selectedCustomWorkDay = GetCustomWorkDay(scheduleTask, day, false);
			if (selectedCustomWorkDay != null)
			{
				return selectedCustomWorkDay.Start;
			}

			switch (day.DayOfWeek)
			{
				case DayOfWeek.Monday:
					result = schedulableDaysDoc.MondayStartTime;
					break;

				case DayOfWeek.Tuesday:
					result = schedulableDaysDoc.TuesdayStartTime;
					break;

				case DayOfWeek.Wednesday:
					result = schedulableDaysDoc.WednesdayStartTime;
					break;

				case DayOfWeek.Thursday:
					result = schedulableDaysDoc.ThursdayStartTime;
					break;

				case DayOfWeek.Friday:
					result = schedulableDaysDoc.FridayStartTime;
					break;

				case DayOfWeek.Saturday:
					result = schedulableDaysDoc.SaturdayStartTime;
					break;

				case DayOfWeek.Sunday:
					result = schedulableDaysDoc.SundayStartTime;
					break;
			}

			if (!result.IsEmpty)
			{
				result = new XWDateTime(day.Year, day.Month, day.Day, result.Hour, result.Minute, result.Second);
			}

			return result;
		}

		/// <summary>
		/// Lookup that tolerates a null document: returns null for a null document, and whatever
		/// GetResourceById returns otherwise.
		/// </summary>
		public static SchedulableResourceDoc GetResource(SchedulableResourcesDoc schedulableResourcesDoc, Int64 resourceID)
		{
			if (schedulableResourcesDoc != null)
			{
				SchedulableResourceDoc resource = schedulableResourcesDoc.GetResourceById(resourceID);
				return resource;
			}

			return null;
		}

		/// <summary>
		/// Assigns the resource to every unassigned task whose type it has a capability for, then
		/// to the selected task whatever its type. With a null resource, GetResourceCapability
		/// returns null, so the loop assigns nothing and the selected task gets the ID of a newly
		/// constructed SchedulableResourceDoc.
		/// </summary>
		public static void AddResourceToAllApplicableTasks(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, SchedulableResourceDoc resource, Int32 selectedTaskID)
		{
			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask task in scheduleTasks)
			{
				if (!AdjustSchedule.IsResourceAssigned(task, schedulableResourcesDoc))
				{
					CapabilityDoc capabilityDoc = GetResourceCapability(resource, task.Type);
					if (capabilityDoc != null)
					{
						ResourceChanged(scheduleDoc, schedulableResourcesDoc, task.ID, resource.ID);
					}
				}
			}

			if (resource == null)
			{
				resource = new SchedulableResourceDoc();
			}

			ResourceChanged(scheduleDoc, schedulableResourcesDoc, selectedTaskID, resource.ID);
		}

		/// <summary>
		/// Drops from every resource's task list the entries belonging to the named schedule;
		/// entries of other schedules stay.
		/// </summary>
		public static void RemoveScheduleTasks(SchedulableResourcesDoc schedulableResourcesDoc, String scheduleName)
		{
			ScheduleTask task;
			SchedulableResourceDoc resource;
			if (schedulableResourcesDoc.GetFirst(out resource))
			{
				do
				{
					if (resource.ScheduleTasks.GetFirst(out task))
					{
						do
						{
							if (task.ScheduleName.Equals(scheduleName))
							{
								resource.ScheduleTasks.Remove(task);
							}
						} while (resource.ScheduleTasks.GetNext(ref task));
					}
				} while (schedulableResourcesDoc.GetNext(ref resource));
			}
		}

		/// <summary>
		/// Renames the schedule on every task and re-keys the matching entries in the resource
		/// lists. Those entries are found by the old name and the task ID, so the old name is
		/// captured before the task is changed.
		/// </summary>
		public static void SetScheduleNameInTasks(ScheduleDoc scheduleDoc, SchedulableResourcesDoc schedulableResourcesDoc, String scheduleName)
		{
			String oldName;
			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask task in scheduleTasks)
			{
				oldName = task.ScheduleName;
				task.ScheduleName = scheduleName;
				if (AdjustSchedule.IsResourceAssigned(task, schedulableResourcesDoc))
				{
					AdjustSchedule.UpdateResourceTaskScheduleName(task, AdjustSchedule.GetResource(schedulableResourcesDoc, task.ResourceID), oldName);
				}
			}
		}

		/// <summary>
		/// Collects every task that carries at least one of the three conflict flags. The flags
		/// reflect the last validation pass, normally the last RebuildSchedule.
		/// </summary>
		public static List<ScheduleTask> GetListOfConflicts(ScheduleDoc scheduleDoc)
		{
			List<ScheduleTask> listOfConflicts = new List<ScheduleTask>();
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask scheduleTask;
					if (phaseDoc.GetFirst(out scheduleTask))
					{
						do
						{
							if (scheduleTask.ResourceOverscheduled || scheduleTask.ResourceOnVacation || scheduleTask.ResourceDoesntExist)
							{
								listOfConflicts.Add(scheduleTask);
							}
						} while (phaseDoc.GetNext(ref scheduleTask));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}

			return listOfConflicts;
		}

		/// <summary>
		/// IDs of all tasks, phase by phase in document order.
		/// </summary>
		public static List<Int32> GetAllTaskIDs(ScheduleDoc scheduleDoc)
		{
			List<Int32> taskList = new List<Int32>();

			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask taskDoc;
					if (phaseDoc.GetFirst(out taskDoc))
					{
						do
						{
							taskList.Add(taskDoc.ID);
						} while (phaseDoc.GetNext(ref taskDoc));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}

			return taskList;
		}

		/// <summary>
		/// Adds to tasksToReschedule the tasks that list id directly as a predecessor, skipping IDs
		/// already present. Indirect dependents are added later, when RebuildSchedule expands the
		/// list.
		/// </summary>
		public static void GetTasksEffectedByRemove(ScheduleDoc scheduleDoc, Int32 id, ref List<Int32> tasksToReschedule)
		{
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask taskDoc;
					if (phaseDoc.GetFirst(out taskDoc))
					{
						do
						{
							if (ConvertPredecessorStringToList(taskDoc.Predecessors).Contains(id) && !tasksToReschedule.Contains(taskDoc.ID))
							{
								tasksToReschedule.Add(taskDoc.ID);
							}
						} while (phaseDoc.GetNext(ref taskDoc));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}
		}

		/// <summary>
		/// When the global work-day settings change, this freezes the past part of started tasks.
		/// For each task that began before now, it checks every day from its start up to its finish
		/// or today. Each day whose hours differ between PrevSchedulableDaysDoc and the new
		/// settings gets a custom work day holding the old hours and start time, so those days keep
		/// their old length in later recalculations. The new settings then become the previous
		/// ones.
		/// </summary>
		public static void CheckForGlobalScheduleChanges(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc)
		{
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask taskDoc;
					if (phaseDoc.GetFirst(out taskDoc))
					{
						// Only the first task of each phase is tested. If it lacks a start or
						// finish, the method returns at once and PrevSchedulableDaysDoc is not
						// updated.
						if (taskDoc.StartDate.IsEmpty || taskDoc.FinishDate.IsEmpty)
						{
							return;
						}

						do
						{
							if (taskDoc.StartDate < new XWDateTime(DateTime.Now))
							{
								// Starting one day early lets the do-while step onto the start day
								// on its first pass.
								XWDateTime runner = new XWDateTime(taskDoc.StartDate.DateTime);
								runner = runner.Subtract(AdjustSchedule.TIMESPAN_ONE_DAY);

								do
								{
									runner = runner.AddDays(1);

									if (AdjustSchedule.GetWorkDayHours(taskDoc, runner, scheduleDoc.PrevSchedulableDaysDoc, true).Ticks != AdjustSchedule.GetWorkDayHours(taskDoc, runner, schedulableDaysDoc, true).Ticks)
									{
										CustomWorkDay selectedDay = AdjustSchedule.GetCustomWorkDay(taskDoc, runner, true);
										selectedDay.Hours = new TimeSpan(AdjustSchedule.GetWorkDayHours(taskDoc, runner, scheduleDoc.PrevSchedulableDaysDoc, true).Ticks);
										selectedDay.Start = new XWDateTime(AdjustSchedule.GetWorkDayStartTime(taskDoc, runner, scheduleDoc.PrevSchedulableDaysDoc).DateTime);
										// Day is set so that a newly created custom day is matched
										// by date later; an existing custom day for the date is
										// overwritten instead.
										selectedDay.Day = new XWDateTime(runner.DateTime);
									}
								} while (runner.Date != taskDoc.FinishDate.Date && runner.Date < DateTime.Now.Date);
							}
						} while (phaseDoc.GetNext(ref taskDoc));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}

			scheduleDoc.PrevSchedulableDaysDoc = schedulableDaysDoc;
		}

		/// <summary>
		/// Loads the schedule, the work-day settings and the resources from instance data,
		/// recomputes percent complete, saves the schedule back and returns the value as text such
		/// as "42%". If any of the three loads fails, nothing is saved and "0%" is returned.
		/// </summary>
		public static String CalculateAndSavePercentComplete([NotNull] IXm8State xm8State, String name)
		{
			IInstanceData instanceData = xm8State.CoreTables.InstanceData;
			String creator;
			XactDoc doc;
			if (instanceData.Get(InstanceDataType.Schedule, name, out creator, out doc) && doc != null)
			{
				ScheduleDoc scheduleDoc = new ScheduleDoc();
				scheduleDoc.CloneReferenceFrom(doc);

				if (instanceData.Get(InstanceDataType.SchedulableDays, out doc) && doc != null)
				{
					SchedulableDaysDoc schedulableDaysDoc = new SchedulableDaysDoc();
					schedulableDaysDoc.CloneReferenceFrom(doc);

					if (instanceData.Get(InstanceDataType.SchedulableResources, out doc) && doc != null)
					{
						SchedulableResourcesDoc schedulableResourcesDoc = new SchedulableResourcesDoc();
						schedulableResourcesDoc.CloneReferenceFrom(doc);

						AutoComputePercentCompleteForSchedule(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc);
						instanceData.AddOrUpdate(true, InstanceDataType.Schedule, name, scheduleDoc.GetDelimitedString(), scheduleDoc);
						return scheduleDoc.PercentComplete + "%";
					}
				}
			}

			return "0%";
		}

		/// <summary>
		/// Asynchronous version chained through three nested GetAsync callbacks; each stage reports
		/// "0%" and stops if its data cannot be loaded. The save is started with an empty callback,
		/// and the percentage is reported whether or not XactDoc.Save succeeded.
		/// </summary>
		public static void CalculateAndSavePercentCompleteAsync([NotNull] IXm8State xm8State, [NotNull] String name, [NotNull] Action<String> onComplete)
		{
			IInstanceData instanceData = xm8State.CoreTables.InstanceData;
			instanceData.GetAsync(InstanceDataType.Schedule, name, (completed, description, sBytes) =>
			{
				ScheduleDoc scheduleDoc = new ScheduleDoc();
				if (!completed || sBytes == null || !scheduleDoc.Load(sBytes, true))
				{
					onComplete.Invoke("0%");
					return;
				}

				instanceData.GetAsync(InstanceDataType.SchedulableDays, (schedDaysCompleted, sdBytes) =>
				{
					SchedulableDaysDoc schedulableDaysDoc = new SchedulableDaysDoc();
					if (!schedDaysCompleted || sdBytes == null || !schedulableDaysDoc.Load(sdBytes, true))
					{
						onComplete.Invoke("0%");
						return;
					}

					instanceData.GetAsync(InstanceDataType.SchedulableResources, (schedResCompleted, srBytes) =>
					{
						SchedulableResourcesDoc schedulableResourcesDoc = new SchedulableResourcesDoc();
						if (!schedResCompleted || srBytes == null || !schedulableResourcesDoc.Load(srBytes, true))
						{
							onComplete.Invoke("0%");
							return;
						}

						AutoComputePercentCompleteForSchedule(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc);
						Byte[] output;
						if (XactDoc.Save(scheduleDoc, out output))
						{
							instanceData.AddOrUpdateAsync(true, InstanceDataType.Schedule, name, scheduleDoc.GetDelimitedString(), output, ((b) => { }));
						}

						onComplete.Invoke(scheduleDoc.PercentComplete + "%");
					});
				});
			});
		}

		/// <summary>
		/// The schedule percent is an average of task percents weighted by each task's work hours
		/// plus delay. Example: a 10-hour task at 50% and a 30-hour task at 100% give (5 + 30) / 40
		/// = 87.5, truncated to 87. When AutoPercentComplete is on, task percents are recomputed
		/// first, except those set manually.
		/// </summary>
		public static void AutoComputePercentCompleteForSchedule(ScheduleDoc scheduleDoc, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			Double totalWorkHours = 0;
			Double totalCompleted = 0;
			Boolean shouldBackOffTo99 = false;

			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask scheduleTask in scheduleTasks)
			{
				totalWorkHours += AdjustSchedule.GetCombinedWorkHoursAndDelay(scheduleTask);

				if (schedulableDaysDoc.AutoPercentComplete && !scheduleTask.ManualPercentComplete)
				{
					AdjustSchedule.AutoComputePercentCompleteForTask(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc);
				}

				totalCompleted += ((Double)scheduleTask.PercentComplete / 100) * AdjustSchedule.GetCombinedWorkHoursAndDelay(scheduleTask);

				// The reset to 0 comes after the milestone's share was added, so it changes the
				// stored task value and triggers the 99 cap rather than this pass's total.
				if (scheduleTask.Type == "Milestone" && scheduleTask.PercentComplete != 100)
				{
					scheduleTask.PercentComplete = 0;
					shouldBackOffTo99 = true;
				}
			}

			if (totalWorkHours > 0)
			{
				scheduleDoc.PercentComplete = (Int32)((totalCompleted / totalWorkHours) * 100);
			}
			else
			{
				// This is the result for an empty schedule or a schedule with all tasks 0 hours or delays
				scheduleDoc.PercentComplete = 100;
			}

			// Assuming we came up with 100% complete but at least one milestone was not 100% complete, we set it to 99% complete
			if (scheduleDoc.PercentComplete == 100)
			{
				if (shouldBackOffTo99)
				{
					scheduleDoc.PercentComplete = 99;
				}
			}
		}

		/// <summary>
		/// Estimates progress from the clock: 0 before the start, 100 after the finish, and
		/// otherwise the elapsed scheduled hours minus vacation, divided by work hours plus delay.
		/// Full past days use GetHoursScheduled, and today counts from the task start or the
		/// work-day start until now. Example: 16 elapsed scheduled hours on a 40-hour task with no
		/// delay give 40.
		/// </summary>
		private static void AutoComputePercentCompleteForTask(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			XWDateTime now = new XWDateTime(true);
			XWDateTime currentTime = new XWDateTime(scheduleTask.StartDate);
			TimeSpan timeSpanCompleted = new TimeSpan(0);

			if (now < scheduleTask.StartDate)
			{
				scheduleTask.PercentComplete = 0;
				return;
			}

			if (now > scheduleTask.FinishDate)
			{
				scheduleTask.PercentComplete = 100;
				return;
			}

			do
			{
				// Sum up all hours before today
				if (currentTime.Date != now.Date)
				{
					timeSpanCompleted = timeSpanCompleted.Add(AdjustSchedule.GetHoursScheduled(scheduleTask, currentTime, schedulableDaysDoc));

					// Subtract any vacation hours
					TimeSpan vacHoursOnTask = AdjustSchedule.GetSingleDayVacationHoursOnTask(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc, currentTime);
					timeSpanCompleted = timeSpanCompleted.Subtract(vacHoursOnTask);
				}
				// Sum up today's hours up to now
				else
				{
					SchedulableResourceDoc resourceDoc = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);

					if (now.Date == scheduleTask.StartDate.Date)
					{
						// The start date is today, count the hours from the start until now
						timeSpanCompleted = timeSpanCompleted.Add(now.Subtract(scheduleTask.StartDate));

						// Subtract any vacation hours
						timeSpanCompleted -= AdjustSchedule.GetDayVacationHoursBetweenTwoTimes(resourceDoc, scheduleTask.StartDate, now);
					}
					else
					{
						// Count the hours from the start of today's work day until now
						XWDateTime workDayStartTime = AdjustSchedule.GetWorkDayStartTime(scheduleTask, now, schedulableDaysDoc);
						timeSpanCompleted = timeSpanCompleted.Add(now.Subtract(workDayStartTime));

						// Subtract any vacation hours
						timeSpanCompleted -= AdjustSchedule.GetDayVacationHoursBetweenTwoTimes(resourceDoc, workDayStartTime, now);
					}
				}

				// Determine the next day to process
				currentTime = currentTime.AddDays(1);
			} while (currentTime < scheduleTask.FinishDate && currentTime < now);

			// GetNextAvailableTime stretched the span by the crew and adjustment factor, so
			// elapsed time is divided by the same factor to get back to work hours. With a factor
			// of 0.5, 8 elapsed hours count as 16 work hours.
			if (!scheduleTask.ManualSetFinishDate && AdjustSchedule.IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				SchedulableResourceDoc resourceDoc = AdjustSchedule.GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);
				CapabilityDoc capability = AdjustSchedule.GetResourceCapability(resourceDoc, scheduleTask.Type);
				if (capability != null)
				{
					if (capability.Adjustment != 0 || resourceDoc.CrewSize != 0)
					{
						// Uses 24 hours per day because timeSpanCompleted is elapsed time, not
						// work days.
						Double totalHours = ConvertTimeSpanToHoursDouble(timeSpanCompleted, 24);

						Double calculation = AdjustSchedule.GetCombinedCrewAndAdjustment(resourceDoc.CrewSize, capability.Adjustment);
						if (calculation > 0)
						{
							totalHours /= calculation;
						}

						timeSpanCompleted = AdjustSchedule.ConvertHoursDoubleToTimeSpan(totalHours);
					}
				}
			}

			// Calculate the percent complete: total hours spent so far / total delay hours and task hours
			Double totalHours2 = timeSpanCompleted.TotalHours;
			// The cast truncates, so 39.9 becomes 39.
			scheduleTask.PercentComplete = (Int32)((totalHours2 / AdjustSchedule.GetCombinedWorkHoursAndDelay(scheduleTask)) * 100);
		}

		/// <summary>
		/// Returns every task to automatic percent complete, so the next
		/// AutoComputePercentCompleteForSchedule recalculates all of them when AutoPercentComplete
		/// is on.
		/// </summary>
		public static void ClearManualPercentCompleteForAllTasks(ScheduleDoc scheduleDoc)
		{
			var scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask task in scheduleTasks)
			{
				task.ManualPercentComplete = false;
			}
		}

		#endregion

		#region BuildSchad()

		/// <summary>
		/// Sums how much of a same-day window from startTime to endTime the resource's vacations
		/// cover. Windows that span dates or are reversed give zero, as does a null resource.
		/// Vacations covering an edge shrink the window as they are counted, so a later vacation
		/// over the same edge is not counted twice. Example: for 8:00 to 16:00, a vacation from
		/// 7:00 to 10:00 adds 2 hours and moves the start to 10:00; one from 15:00 to 18:00 adds 1
		/// hour and moves the end to 15:00, for 3 hours.
		/// </summary>
		public static TimeSpan GetDayVacationHoursBetweenTwoTimes(SchedulableResourceDoc resourceDoc, XWDateTime startTime, XWDateTime endTime)
		{
			TimeSpan result = new TimeSpan(0);

			if (startTime.Date != endTime.Date || startTime > endTime)
			{
				return result;
			}

			if (resourceDoc != null)
			{
				VacationsDoc vacations = resourceDoc.Vacations;

				VacationDoc vacation;
				if (vacations.GetFirst(out vacation))
				{
					do
					{
						// The vacation strictly covers the whole window: count all of it and
						// collapse the window to its end.
						if (vacation.Start < startTime && vacation.Stop > endTime)
						{
							result += endTime.Subtract(startTime);
							startTime = new XWDateTime(endTime);
						}
						else if (vacation.Start <= startTime && vacation.Stop >= startTime && vacation.Stop <= endTime)
						{
							// The vacation overlaps the start: count from the window start to the
							// vacation end, and move the start past it.
							result += vacation.Stop.Subtract(startTime);
							startTime = new XWDateTime(vacation.Stop);
						}
						else if (vacation.Start >= startTime && vacation.Stop <= endTime)
						{
							// The vacation lies inside the window: count its full length and leave
							// the window as it is.
							result += vacation.Stop.Subtract(vacation.Start);
						}
						else if (vacation.Start >= startTime && vacation.Start <= endTime && vacation.Stop >= endTime)
						{
							// The vacation overlaps the end: count from its start to the window
							// end, and pull the end back.
							result += endTime.Subtract(vacation.Start);
							endTime = new XWDateTime(vacation.Start);
						}
					} while (vacations.GetNext(ref vacation));
				}
			}

			return result;
		}

		/// <summary>
		/// Converts the delay to work hours and adds WorkHours. Delays under 24 hours count as they
		/// are. Longer ones count 8 hours per calendar day of delay, plus the whole delay hours
		/// modulo 8. Example: a one-day delay of 24 hours becomes 8, so a 10-hour task weighs 18; a
		/// 51-hour delay becomes 17 + 3 = 20.
		/// </summary>
		private static Double GetCombinedWorkHoursAndDelay(ScheduleTask scheduleTask)
		{
			Double delayHours;
			delayHours = scheduleTask.Delay.TotalHours;
			if (delayHours >= 24)
			{
				delayHours = (Int32)((scheduleTask.Delay.TotalHours / 24) * 8);
				delayHours += ((Int32)scheduleTask.Delay.TotalHours) % 8;
			}

			return scheduleTask.WorkHours + delayHours;
		}

		/// <summary>
		/// Shortcut for the first pass, the one that may iterate to absorb vacation.
		/// </summary>
		public static void GetNextAvailableTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			GetNextAvailableTime(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc, true);
		}

		/// <summary>
		/// Recomputes FinishDate from StartDate. The start is first moved off non-work days, then
		/// the duration is built. It is WorkHours, scaled by the resource's crew and capability
		/// factor unless the finish is manual, plus the delay with its days counted at the start
		/// day's work hours, plus on later passes the vacation hours inside the current span. A
		/// first pass that finds vacation in the span recalculates until the finish stops moving,
		/// since added vacation hours can stretch the span into more vacation.
		/// </summary>
		public static void GetNextAvailableTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, Boolean firstTime)
		{
			SkipHolidaysAndNonWorkDaysStartDate(scheduleTask, schedulableDaysDoc);

			Double duration = scheduleTask.WorkHours;

			if (!scheduleTask.ManualSetFinishDate && IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				SchedulableResourceDoc resourceDoc = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);
				CapabilityDoc capability = GetResourceCapability(resourceDoc, scheduleTask.Type);
				if (capability != null)
				{
					if (capability.Adjustment != 0 || resourceDoc.CrewSize != 0)
					{
						// Example: crew 2 and adjustment 20 give 0.5 x 0.8 = 0.4, so a 10-hour
						// task occupies 4 hours of work-day time.
						duration *= GetCombinedCrewAndAdjustment(resourceDoc.CrewSize, capability.Adjustment);
					}
				}
			}

			// A delay of 1 day 4 hours on an 8-hour start day adds 12 hours.
			duration += AdjustSchedule.ConvertTimeSpanToHoursDouble(scheduleTask.Delay, AdjustSchedule.GetWorkDayHours(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc, true).Hours);

			if (!firstTime)
			{
				// Vacation time is counted at 24 hours per day because GetVacationHoursOnTask
				// returns elapsed time.
				duration += ConvertTimeSpanToHoursDouble(GetVacationHoursOnTask(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc), 24);
			}

			SetFinishDateTime(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc, duration);

			TimeSpan hoursCarryingOver = GetHoursScheduled(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc);

			// Carry-over rule: if less than an hour of a multi-day task spills onto its last day,
			// the previous working day is extended instead. This applies only when the resource
			// has no vacation in the hour after that day's normal end. Example: with 8:00 to 16:00
			// days, a finish of Tuesday 8:30 becomes Monday 16:30.
			if (!DoesResourceHaveVacationDuringCarryOverTime(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc) &&
				hoursCarryingOver.Ticks < TIMESPAN_ONE_HOUR.Ticks &&
				scheduleTask.StartDate.Date != scheduleTask.FinishDate.Date &&
				!scheduleTask.ManualSetFinishDate)
			{
				scheduleTask.FinishDate = scheduleTask.FinishDate.Subtract(TIMESPAN_ONE_DAY);
				// Walks back past days with no work hours, so the carried time lands on the
				// previous working day.
				while (GetWorkDayHours(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc, true).Ticks == 0)
				{
					scheduleTask.FinishDate = scheduleTask.FinishDate.Subtract(TIMESPAN_ONE_DAY);
				}

				XWDateTime timeOfDay = GetEndOfWorkDayTime(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc);
				scheduleTask.FinishDate = new XWDateTime(scheduleTask.FinishDate.Year, scheduleTask.FinishDate.Month, scheduleTask.FinishDate.Day, timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second);
				scheduleTask.FinishDate = scheduleTask.FinishDate.Add(hoursCarryingOver);
			}

			// Keeps the resource's list pointing at this task instance with its new dates, which
			// CheckForOverScheduling reads.
			if (IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				SchedulableResourceDoc resource = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);
				UpdateResourceTask(scheduleTask, resource);
			}

			// Only the first pass iterates. The recursive passes run with firstTime false, so the
			// loops are never nested.
			if (GetVacationHoursOnTask(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc) > TIMESPAN_ZERO)
			{
				if (firstTime)
				{
					XWDateTime oldFinishTime;
					do
					{
						oldFinishTime = new XWDateTime(scheduleTask.FinishDate);
						GetNextAvailableTime(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc, false);
					} while (oldFinishTime.Ticks != scheduleTask.FinishDate.Ticks);
				}
			}
		}

		/// <summary>
		/// Advances FinishDate, which must sit at a work-day start, through working days until the
		/// duration is used up. A day holding at least the remaining hours takes them all;
		/// otherwise its full hours are consumed and the walk moves on, skipping days without
		/// hours. Example: 12 hours from Monday 8:00 with 8-hour days consumes Monday and ends on
		/// Tuesday at 12:00. A duration that exactly fills a day ends at that day's end, not the
		/// next morning.
		/// </summary>
		private static void SetFinishDateTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, Double duration)
		{
			Double durationToAdd = duration;

			while (durationToAdd > 0)
			{
				while (GetWorkDayHours(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc, true).Ticks == 0)
				{
					scheduleTask.FinishDate = scheduleTask.FinishDate.AddDays(1);
					ResetFinishDateStartTime(scheduleTask, schedulableDaysDoc);
				}

				TimeSpan finishDayHours = GetWorkDayHours(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc, true);
				if (durationToAdd <= ConvertTimeSpanToHoursDouble(finishDayHours, 24))
				{
					ResetFinishDateStartTime(scheduleTask, schedulableDaysDoc);
					scheduleTask.FinishDate = scheduleTask.FinishDate.Add(ConvertHoursDoubleToTimeSpan(durationToAdd));
					durationToAdd = 0;
				}
				else
				{
					scheduleTask.FinishDate = scheduleTask.FinishDate.AddDays(1);
					ResetFinishDateStartTime(scheduleTask, schedulableDaysDoc);
					durationToAdd -= ConvertTimeSpanToHoursDouble(finishDayHours, 24);
				}

				// After a full day is consumed, skips ahead to the next day that has hours. After
				// the last step the finish is already on a working day, so nothing moves.
				while (GetWorkDayHours(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc, true).Ticks == 0)
				{
					scheduleTask.FinishDate = scheduleTask.FinishDate.AddDays(1);
					ResetFinishDateStartTime(scheduleTask, schedulableDaysDoc);
				}
			}
		}

		/// <summary>
		/// Counts from the start day's work-day start rather than from the task start: the hours of
		/// that day before the task began are added to the duration, and the finish begins at the
		/// day's work start. Example: a start on Monday at 10:00 with an 8:00 to 16:00 day adds 2
		/// hours. A 10-hour task therefore walks 12 hours from 8:00 and finishes on Tuesday at
		/// 12:00, the same as 6 hours Monday plus 4 Tuesday.
		/// </summary>
		private static void SetFinishDateTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc resourcesDoc, Double duration)
		{
			scheduleTask.FinishDate = new XWDateTime(XWDateTime.MinValue);

			Double durationToAdd = duration;
			TimeSpan hoursScheduled = GetHoursScheduled(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc);
			TimeSpan hoursInDay = GetWorkDayHours(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc, true);

			durationToAdd += ConvertTimeSpanToHoursDouble(hoursInDay, 24) - ConvertTimeSpanToHoursDouble(hoursScheduled, 24);
			XWDateTime timeOfDay = GetWorkDayStartTime(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc);
			scheduleTask.FinishDate = new XWDateTime(scheduleTask.StartDate.Year, scheduleTask.StartDate.Month, scheduleTask.StartDate.Day, timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second);
			ResetFinishDateStartTime(scheduleTask, schedulableDaysDoc);

			SetFinishDateTime(scheduleTask, schedulableDaysDoc, durationToAdd);
		}

		/// <summary>
		/// Keeps the finish date but sets its time of day to that day's work-day start; the walk in
		/// SetFinishDateTime adds hours from this point.
		/// </summary>
		private static void ResetFinishDateStartTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime finishDayStartTimeRef = GetWorkDayStartTime(scheduleTask, scheduleTask.FinishDate, schedulableDaysDoc);
			scheduleTask.FinishDate = new XWDateTime(scheduleTask.FinishDate.Year, scheduleTask.FinishDate.Month, scheduleTask.FinishDate.Day, finishDayStartTimeRef.Hour, finishDayStartTimeRef.Minute, finishDayStartTimeRef.Second);
		}

		/// <summary>
		/// Same as ResetFinishDateStartTime, but for the start date.
		/// </summary>
		private static void ResetStartDateStartTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime startDayStartTimeRef = GetWorkDayStartTime(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc);
			scheduleTask.StartDate = new XWDateTime(scheduleTask.StartDate.Year, scheduleTask.StartDate.Month, scheduleTask.StartDate.Day, startDayStartTimeRef.Hour, startDayStartTimeRef.Minute, startDayStartTimeRef.Second);
		}

		/// <summary>
		/// Makes the resource list hold this task instance: an entry with the same schedule name
		/// and ID is replaced, otherwise the task is appended. A null resource is ignored. The loop
		/// stops after the first replacement because the list has just changed.
		/// </summary>
		private static void UpdateResourceTask(ScheduleTask scheduleTask, SchedulableResourceDoc resource)
		{
			ScheduleTask tempResourceTask;
			Boolean updated = false;
			if (resource != null && resource.ScheduleTasks.GetFirst(out tempResourceTask))
			{
				do
				{
					if (tempResourceTask.ScheduleName == scheduleTask.ScheduleName && tempResourceTask.ID == scheduleTask.ID)
					{
						resource.ScheduleTasks.Remove(tempResourceTask);
						resource.ScheduleTasks.Add(scheduleTask);
						updated = true;
					}
				} while (resource.ScheduleTasks.GetNext(ref tempResourceTask) && !updated);
			}

			if (!updated && resource != null)
			{
				resource.ScheduleTasks.Add(scheduleTask);
			}
		}

		/// <summary>
		/// Like UpdateResourceTask, but it matches the entry by the schedule's old name and appends
		/// nothing when no entry matches.
		/// </summary>
		private static void UpdateResourceTaskScheduleName(ScheduleTask scheduleTask, SchedulableResourceDoc resource, String oldName)
		{
			ScheduleTask tempResourceTask;
			Boolean updated = false;
			if (resource != null && resource.ScheduleTasks.GetFirst(out tempResourceTask))
			{
				do
				{
					if (tempResourceTask.ScheduleName == oldName && tempResourceTask.ID == scheduleTask.ID)
					{
						resource.ScheduleTasks.Remove(tempResourceTask);
						resource.ScheduleTasks.Add(scheduleTask);
						updated = true;
					}
				} while (resource.ScheduleTasks.GetNext(ref tempResourceTask) && !updated);
			}
		}

		/// <summary>
		/// Moves the start forward a day at a time, each time to that day's work start, until the
		/// day has work hours; a start already on a working day keeps its time. The loop ends only
		/// when some later day has hours.
		/// </summary>
		private static void SkipHolidaysAndNonWorkDaysStartDate(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc)
		{
			while (AdjustSchedule.GetWorkDayHours(scheduleTask, scheduleTask.StartDate, schedulableDaysDoc, true).Ticks == 0)
			{
				scheduleTask.StartDate = scheduleTask.StartDate.AddDays(1);
				AdjustSchedule.ResetStartDateStartTime(scheduleTask, schedulableDaysDoc);
			}
		}

		/// <summary>
		/// The order of precedence is a custom work day (when includeCustomCheck is set), then a
		/// holiday at zero hours, then the whole hours configured for the weekday. A custom day
		/// therefore overrides a holiday, and a custom day of zero hours makes a normal weekday off
		/// for this task.
		/// </summary>
		public static TimeSpan GetWorkDayHours(ScheduleTask scheduleTask, XWDateTime day, SchedulableDaysDoc schedulableDaysDoc, Boolean includeCustomCheck)
		{
			if (includeCustomCheck)
			{
				CustomWorkDay customizedWorkDay = GetCustomWorkDay(scheduleTask, day, false);
				if (customizedWorkDay != null)
				{
					return customizedWorkDay.Hours;
				}
			}

			if (schedulableDaysDoc.Holidays.GetHolidayDescription(day.DateTime).Length != 0)
			{
				return TIMESPAN_ZERO;
			}

			TimeSpan result = new TimeSpan(schedulableDaysDoc.GetDayOfWeekHours(day), 0, 0);
			return result;
		}

		/// <summary>
		/// End of the work day on the given date: its start time plus its hours, both honouring
		/// custom days. An 8:00 start with 8 hours gives 16:00.
		/// </summary>
		private static XWDateTime GetEndOfWorkDayTime(ScheduleTask scheduleTask, XWDateTime day, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime finishDayStartTimeRef = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
			XWDateTime result = new XWDateTime(day.Year, day.Month, day.Day, finishDayStartTimeRef.Hour, finishDayStartTimeRef.Minute, finishDayStartTimeRef.Second);
			result = result.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));
			return result;
		}

		/// <summary>
		/// Vacation hours on one date of the task. The window is that day's work hours clipped to
		/// the task start and finish, measured with GetDayVacationHoursBetweenTwoTimes. Returns
		/// zero for unscheduled or reversed tasks, unassigned or unknown resources, and dates
		/// outside the span.
		/// </summary>
		public static TimeSpan GetSingleDayVacationHoursOnTask(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc, XWDateTime singleDate)
		{
			if (scheduleTask.StartDate.IsEmpty || scheduleTask.FinishDate < scheduleTask.StartDate || !IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				return TIMESPAN_ZERO;
			}

			TimeSpan vacationHours = new TimeSpan(0);
			SchedulableResourceDoc resourceDoc = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);

			if (resourceDoc != null &&
				singleDate.Date >= scheduleTask.StartDate.Date &&
				singleDate.Date <= scheduleTask.FinishDate.Date)
			{
				XWDateTime day = GetWorkDayStartTime(scheduleTask, singleDate, schedulableDaysDoc);
				XWDateTime endTime = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
				endTime = endTime.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));

				if (day < scheduleTask.StartDate)
				{
					day = new XWDateTime(scheduleTask.StartDate);
				}

				if (endTime > scheduleTask.FinishDate)
				{
					endTime = new XWDateTime(scheduleTask.FinishDate);
				}

				// On the last day, a finish past the normal day end, as left by the carry-over
				// rule, widens the window to the finish.
				if (endTime.Date == scheduleTask.FinishDate.Date && endTime < scheduleTask.FinishDate)
				{
					endTime = new XWDateTime(scheduleTask.FinishDate);
				}

				vacationHours = GetDayVacationHoursBetweenTwoTimes(resourceDoc, day, endTime);
			}

			return vacationHours;
		}

		/// <summary>
		/// Totals vacation across the task's working days. The first window runs from the task
		/// start to that day's end; later windows cover each following day with work hours, each
		/// clipped to the finish. The walk ends once a day's start passes the finish.
		/// </summary>
		public static TimeSpan GetVacationHoursOnTask(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			if (scheduleTask.StartDate.IsEmpty || scheduleTask.FinishDate < scheduleTask.StartDate || !IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				return TIMESPAN_ZERO;
			}

			TimeSpan vacationHours = new TimeSpan(0);
			SchedulableResourceDoc resourceDoc = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);

			if (resourceDoc != null)
			{
				XWDateTime day = new XWDateTime(scheduleTask.StartDate);
				XWDateTime endTime = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
				endTime = endTime.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));

				if (endTime > scheduleTask.FinishDate)
				{
					endTime = new XWDateTime(scheduleTask.FinishDate);
				}

				do
				{
					vacationHours = vacationHours.Add(GetDayVacationHoursBetweenTwoTimes(resourceDoc, day, endTime));

					do
					{
						day = day.AddDays(1);
					} while (GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true).Ticks == 0);

					day = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
					endTime = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
					endTime = endTime.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));

					if (endTime > scheduleTask.FinishDate)
					{
						endTime = new XWDateTime(scheduleTask.FinishDate);
					}
				} while (day <= scheduleTask.FinishDate);
			}

			return vacationHours;
		}

		/// <summary>
		/// Uses the same day walk as GetVacationHoursOnTask but stops at the first day with any
		/// vacation, and takes the resource directly. Unscheduled, reversed and zero-length tasks
		/// never count as on vacation.
		/// </summary>
		public static Boolean IsOnVacation(ScheduleTask scheduleTask, SchedulableResourceDoc resourceDoc, SchedulableDaysDoc schedulableDaysDoc)
		{
			if (scheduleTask.StartDate.IsEmpty || scheduleTask.FinishDate < scheduleTask.StartDate || scheduleTask.StartDate == scheduleTask.FinishDate)
			{
				return false;
			}

			XWDateTime day = new XWDateTime(scheduleTask.StartDate);
			XWDateTime endTime = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
			endTime = endTime.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));

			// An empty work-day start plus zero hours means the start day has no schedule to test
			// against.
			if (endTime == XWDateTime.MinValue)
			{
				return false;
			}

			if (endTime > scheduleTask.FinishDate)
			{
				endTime = new XWDateTime(scheduleTask.FinishDate);
			}

			do
			{
				if (GetDayVacationHoursBetweenTwoTimes(resourceDoc, day, endTime) > TIMESPAN_ZERO)
				{
					return true;
				}

				do
				{
					day = day.AddDays(1);
				} while (GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true).Ticks == 0);

				day = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
				endTime = GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);
				endTime = endTime.Add(GetWorkDayHours(scheduleTask, day, schedulableDaysDoc, true));

				if (endTime > scheduleTask.FinishDate)
				{
					endTime = new XWDateTime(scheduleTask.FinishDate);
				}
			} while (day <= scheduleTask.FinishDate);

			return false;
		}

		/// <summary>
		/// Counts the calendar days in the task span that the resource cannot work: holidays, days
		/// without work hours, and days with any vacation inside the task's hours. hasVacationDay
		/// tells whether any counted day came from vacation. Example: a Friday-to-Tuesday task,
		/// with Saturday and Sunday set to zero hours and a vacation on Monday, gives 3 and true.
		/// </summary>
		public static Int32 ResourceDaysOff(ScheduleDoc scheduleDoc, ScheduleTask scheduleTask, SchedulableResourceDoc resourceDoc, SchedulableDaysDoc schedulableDaysDoc, out Boolean hasVacationDay)
		{
			Int32 days = 0;
			hasVacationDay = false;

			for (XWDateTime runner = new XWDateTime(scheduleTask.StartDate.DateTime); runner <= scheduleTask.FinishDate; runner = runner.AddDays(1))
			{
				XWDateTime startTime = GetWorkDayStartTime(scheduleTask, runner, schedulableDaysDoc);
				TimeSpan workDayHours = GetWorkDayHours(scheduleTask, startTime, schedulableDaysDoc, true);
				XWDateTime endTime = new XWDateTime(startTime);
				endTime = endTime.Add(GetWorkDayHours(scheduleTask, startTime, schedulableDaysDoc, true));

				if (schedulableDaysDoc.Holidays.GetHolidayDescription(runner.DateTime).Length != 0)
				{
					days++;
				}
				else if (workDayHours == TIMESPAN_ZERO)
				{
					days++;
				}
				else
				{
					// The first and last days are clipped to the task's own start and finish, so
					// vacation outside the task's hours on those days is ignored.
					if (startTime.Date == scheduleTask.StartDate.Date)
					{
						startTime = new XWDateTime(scheduleTask.StartDate);
					}

					if (endTime.Date == scheduleTask.FinishDate.Date)
					{
						endTime = new XWDateTime(scheduleTask.FinishDate);
					}

					if (GetDayVacationHoursBetweenTwoTimes(resourceDoc, startTime, endTime) > TIMESPAN_ZERO)
					{
						days++;
						hasVacationDay = true;
					}
				}
			}
			return days;
		}

		/// <summary>
		/// Returns the first capability whose Task string equals the type; null when the resource
		/// is null or has no such capability.
		/// </summary>
		public static CapabilityDoc GetResourceCapability(SchedulableResourceDoc resource, String taskType)
		{
			CapabilityDoc capability;
			if (resource != null && resource.Capabilities.GetFirst(out capability))
			{
				do
				{
					if (capability.Task.Equals(taskType))
					{
						return capability;
					}
				} while (resource.Capabilities.GetNext(ref capability));
			}

			return null;
		}

		/// <summary>
		/// Compares each task in one resource's list with every other task in that list, across
		/// schedules. When the resource's capability for the first task's type disallows multiple
		/// jobs per day, both tasks of an overlapping pair are flagged. When it allows them,
		/// per-day hours are summed and the pair is flagged only on a day that exceeds the work-day
		/// hours. A task whose type the resource has no capability for is never flagged here.
		/// </summary>
		private static void CheckForOverScheduling(ScheduleDoc scheduleDoc, SchedulableResourceDoc schedulableResourceDoc, SchedulableDaysDoc scheduleDaysDoc, ref List<ScheduleTask> overscheduledTasks)
		{
			ScheduleTasksDoc scheduleTasksDoc = schedulableResourceDoc.ScheduleTasks;
			ScheduleTask scheduleTask;
			if (scheduleTasksDoc.GetFirst(out scheduleTask))
			{
				do
				{
					ScheduleTask tempScheduleTask;
					List<ResourceTask> resourceTasks = new List<ResourceTask>();

					// The outer task's per-day hours, the starting point for the daily sums in
					// CheckAllowedMultipleTasksDontExceedHours.
					AdjustSchedule.AddInitTaskToResourceTasksList(scheduleDoc, scheduleDaysDoc, scheduleTask, schedulableResourceDoc, ref resourceTasks);

					ScheduleTasksDoc scheduleTasks = schedulableResourceDoc.ScheduleTasks;
					if (scheduleTasks.GetFirst(out tempScheduleTask))
					{
						do
						{
							// Overlap in any of three forms: the outer task starts first and runs
							// past the other's start; it ends last and starts before the other's
							// end; or it lies within the other. Example: 9:00 to 12:00 against
							// 11:00 to 14:00 matches the first form, while 9:00 to 11:00 against
							// 11:00 to 14:00 matches none, so touching ends are not an overlap.
							if (scheduleTask.StartDate <= tempScheduleTask.StartDate   && scheduleTask.FinishDate > tempScheduleTask.StartDate ||
								scheduleTask.StartDate < tempScheduleTask.FinishDate && scheduleTask.FinishDate >= tempScheduleTask.FinishDate ||
								(scheduleTask.StartDate >= tempScheduleTask.StartDate && scheduleTask.FinishDate <= tempScheduleTask.FinishDate))
							{
								// Skips comparing a task with its own entry; identity is schedule
								// name plus ID.
								if (!scheduleTask.ScheduleName.Equals(tempScheduleTask.ScheduleName) || scheduleTask.ID != tempScheduleTask.ID)
								{
									CapabilityDoc capabilityDoc = AdjustSchedule.GetResourceCapability(schedulableResourceDoc, scheduleTask.Type);
									if (capabilityDoc != null)
									{
										if (!capabilityDoc.MultipleJobDay)
										{
											if (!AdjustSchedule.ListContainsTask(overscheduledTasks, scheduleTask))
											{
												overscheduledTasks.Add(scheduleTask);
											}

											if (!AdjustSchedule.ListContainsTask(overscheduledTasks, tempScheduleTask))
											{
												overscheduledTasks.Add(tempScheduleTask);
											}
										}
										else
										{
											CheckAllowedMultipleTasksDontExceedHours(scheduleDaysDoc, scheduleTask, resourceTasks, tempScheduleTask, overscheduledTasks);
										}
									}
								}
							}
						} while (scheduleTasks.GetNext(ref tempScheduleTask));
					}
				} while (scheduleTasksDoc.GetNext(ref scheduleTask));
			}
		}

		/// <summary>
		/// Walks each calendar day of the task being checked and looks up a day entry with that
		/// date and the checked task's name. A found entry gets that day's hours added; both tasks
		/// are flagged when the sum exceeds the day's work hours, otherwise the new sum is stored.
		/// A missing entry is created with the checked task's hours for the day.
		/// </summary>
		private static void CheckAllowedMultipleTasksDontExceedHours(SchedulableDaysDoc scheduleDaysDoc, ScheduleTask scheduleTask, List<ResourceTask> resourceTasks, ScheduleTask scheduleTaskToCheck, List<ScheduleTask> overscheduledTasks)
		{
			XWDateTime actDate = new XWDateTime(scheduleTaskToCheck.StartDate.DateTime);
			actDate = actDate.Subtract(TIMESPAN_ONE_DAY);
			do
			{
				actDate = actDate.AddDays(1);
				ResourceTask resourceTask = AdjustSchedule.GetResourceTask(actDate, resourceTasks, scheduleTaskToCheck);

				if (resourceTask != null)
				{
					TimeSpan addedTime = new TimeSpan(resourceTask.Time.Ticks);
					addedTime = addedTime.Add(AdjustSchedule.GetHoursScheduled(scheduleTaskToCheck, actDate, scheduleDaysDoc));

					if (addedTime > AdjustSchedule.GetWorkDayHours(scheduleTaskToCheck, actDate, scheduleDaysDoc, true))
					{
						if (!AdjustSchedule.ListContainsTask(overscheduledTasks, scheduleTask))
						{
							overscheduledTasks.Add(scheduleTask);
						}

						if (!AdjustSchedule.ListContainsTask(overscheduledTasks, scheduleTaskToCheck))
						{
							overscheduledTasks.Add(scheduleTaskToCheck);
						}
					}
					else
					{
						// Sums are stored only while within the limit, so a day already over does
						// not keep growing.
						resourceTask.Time = addedTime;
					}
				}
				else
				{
					resourceTask = new ResourceTask();

					resourceTask.Name = scheduleTaskToCheck.Name;
					resourceTask.Date = new XWDateTime(actDate.DateTime);
					resourceTask.Time = AdjustSchedule.GetHoursScheduled(scheduleTaskToCheck, actDate, scheduleDaysDoc);

					resourceTasks.Add(resourceTask);
				}
			} while (actDate.Year != scheduleTaskToCheck.FinishDate.Year || actDate.Month != scheduleTaskToCheck.FinishDate.Month || actDate.Day != scheduleTaskToCheck.FinishDate.Day);
		}

		/// <summary>
		/// Identity in the flag list is schedule name plus ID, since the list can hold tasks from
		/// several schedules.
		/// </summary>
		private static Boolean ListContainsTask(List<ScheduleTask> overscheduledTasks, ScheduleTask task)
		{
			foreach (ScheduleTask taskRef in overscheduledTasks)
			{
				if (taskRef.ScheduleName.Equals(task.ScheduleName) && taskRef.ID == task.ID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// What-if test on copies of the schedule, days and resources. It assigns the resource to
		/// the task, rebuilds every task and reports whether any task is flagged overscheduled that
		/// was not flagged before. Tasks already flagged in the copy are ignored, so only conflicts
		/// introduced by the assignment count.
		/// </summary>
		public static Boolean IsOverScheduled(ScheduleDoc scheduleDoc, SchedulableResourceDoc resource, ScheduleTask scheduleTask, SchedulableDaysDoc scheduleDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			ScheduleDoc scheduleCopy = new ScheduleDoc(scheduleDoc);
			SchedulableDaysDoc scheduleDaysCopy = new SchedulableDaysDoc(scheduleDaysDoc);
			SchedulableResourcesDoc schedulableResourcesCopy = new SchedulableResourcesDoc(schedulableResourcesDoc);
			SchedulableResourceDoc resourceCopy = new SchedulableResourceDoc(resource);
			List<ScheduleTask> allScheduleTasks = scheduleCopy.GetAllTasks();
			List<Int32> allIDs = new List<Int32>();
			List<Int32> checkedIDs = new List<Int32>();

			foreach (ScheduleTask task in allScheduleTasks)
			{
				allIDs.Add(task.ID);

				if (task.ResourceOverscheduled)
				{
					checkedIDs.Add(task.ID);
				}
			}

			ScheduleTask taskCopy;
			if (scheduleCopy.GetTaskByID(scheduleTask.ID, out taskCopy))
			{
				ResourceChanged(scheduleCopy, schedulableResourcesCopy, taskCopy.ID, resourceCopy.ID);
				// All IDs are passed, so every task is placed again with the new assignment before
				// the checks run.
				RebuildSchedule(scheduleCopy, scheduleDaysCopy, schedulableResourcesCopy, allIDs);

				foreach (ScheduleTask checkTask in scheduleCopy.GetAllTasks())
				{
					if (checkTask.ResourceOverscheduled && !checkedIDs.Contains(checkTask.ID))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Looks at the hour right after the end of the work day before the finish date, the slot
		/// the carry-over rule would extend into; any vacation there blocks the carry-over. The day
		/// before is a calendar day, not the previous working day.
		/// </summary>
		private static Boolean DoesResourceHaveVacationDuringCarryOverTime(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			SchedulableResourceDoc resource = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);
			if (resource != null)
			{
				XWDateTime workDayBeforeFinish = new XWDateTime(scheduleTask.FinishDate.Subtract(TIMESPAN_ONE_DAY));
				XWDateTime before = GetWorkDayStartTime(scheduleTask, workDayBeforeFinish, schedulableDaysDoc);
				before = before.Add(GetWorkDayHours(scheduleTask, before, schedulableDaysDoc, true));
				XWDateTime after = before.Add(TIMESPAN_ONE_HOUR);

				return GetDayVacationHoursBetweenTwoTimes(resource, before, after).Ticks > TIMESPAN_ZERO.Ticks;
			}

			return false;
		}

		/// <summary>
		/// Adds one ResourceTask per calendar day from start through finish date, holding the hours
		/// scheduled that day; an unscheduled task adds nothing.
		/// </summary>
		private static void AddInitTaskToResourceTasksList(ScheduleDoc scheduleDoc, SchedulableDaysDoc scheduleDaysDoc, ScheduleTask scheduleTask, SchedulableResourceDoc resource, ref List<ResourceTask> resourceTasks)
		{
			if (scheduleTask.StartDate.IsEmpty)
			{
				return;
			}

			XWDateTime actDate = new XWDateTime(scheduleTask.StartDate.DateTime);
			actDate = actDate.Subtract(TIMESPAN_ONE_DAY);

			do
			{
				actDate = actDate.AddDays(1);
				ResourceTask resourceTask = new ResourceTask();
				resourceTask.Name = scheduleTask.Name;
				resourceTask.Date = new XWDateTime(actDate.DateTime);
				resourceTask.Time = AdjustSchedule.GetHoursScheduled(scheduleTask, actDate, scheduleDaysDoc);

				resourceTasks.Add(resourceTask);
			} while (actDate.Year != scheduleTask.FinishDate.Year || actDate.Month != scheduleTask.FinishDate.Month || actDate.Day != scheduleTask.FinishDate.Day);
		}

		/// <summary>
		/// Linear search by calendar date and name; returns null when there is no match.
		/// </summary>
		private static ResourceTask GetResourceTask(XWDateTime date, List<ResourceTask> resourceTasks, ScheduleTask task)
		{
			for (Int32 i = 0; i < resourceTasks.Count; i++)
			{
				if (date.Year == resourceTasks[i].Date.Year && date.Month == resourceTasks[i].Date.Month && date.Day == resourceTasks[i].Date.Day && resourceTasks[i].Name.Equals(task.Name))
				{
					return resourceTasks[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Hours of the task that fall on one date. On the finish date it is the finish minus the
		/// day's work start, or finish minus start for a one-day task. On the start date it is the
		/// day's work end minus the task start, and on any other date the full work-day hours.
		/// Example: with 8:00 to 16:00 days, a task from Monday 10:00 to Wednesday 12:00 gets 6, 8
		/// and 4 hours. The finish check comes first, so one-day tasks take that branch.
		/// </summary>
		public static TimeSpan GetHoursScheduled(ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc scheduleDaysDoc)
		{
			XWDateTime workDayStartTime = GetWorkDayStartTime(scheduleTask, date, scheduleDaysDoc);
			workDayStartTime = new XWDateTime(date.Year, date.Month, date.Day, workDayStartTime.Hour, workDayStartTime.Minute, workDayStartTime.Second);

			if (date.Year == scheduleTask.FinishDate.Year && date.Month == scheduleTask.FinishDate.Month && date.Day == scheduleTask.FinishDate.Day)
			{
				if (scheduleTask.FinishDate.Date == scheduleTask.StartDate.Date)
				{
					return new TimeSpan(scheduleTask.FinishDate.Ticks - scheduleTask.StartDate.Ticks);
				}

				return new TimeSpan(scheduleTask.FinishDate.Ticks - workDayStartTime.Ticks);
			}

			if (date.Year == scheduleTask.StartDate.Year && date.Month == scheduleTask.StartDate.Month && date.Day == scheduleTask.StartDate.Day)
			{
				return new TimeSpan(workDayStartTime.Ticks + GetWorkDayHours(scheduleTask, date, scheduleDaysDoc, true).Ticks - scheduleTask.StartDate.Ticks);
			}

			if (GetWorkDayHours(scheduleTask, date, scheduleDaysDoc, true).Ticks != 0)
			{
				return GetWorkDayHours(scheduleTask, date, scheduleDaysDoc, true);
			}

			return TIMESPAN_ZERO;
		}

		/// <summary>
		/// Removes one occurrence of the ID from every task's predecessor list. Lists without it
		/// are left as stored, so their text is not rewritten.
		/// </summary>
		private static void removeDependencyToTask(ScheduleDoc scheduleDoc, Int32 taskIDToRemove)
		{
			List<Int32> predecessors;
			ScheduleTask taskDoc;
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					if (phaseDoc.GetFirst(out taskDoc))
					{
						do
						{
							predecessors = ConvertPredecessorStringToList(taskDoc.Predecessors);

							if (predecessors.Contains(taskIDToRemove))
							{
								predecessors.Remove(taskIDToRemove);
								taskDoc.Predecessors = ConvertPredecessorListToString(predecessors);
							}
						} while (phaseDoc.GetNext(ref taskDoc));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}
		}

		/// <summary>
		/// Every resource with a capability for the task type, ordered by InsertResourceIntoList on
		/// the crew and adjustment factor; resources without that capability are left out.
		/// </summary>
		public static List<ResourceAbility> GetTopRatedResources(SchedulableResourcesDoc schedulableResourcesDoc, String taskType)
		{
			SchedulableResourceDoc resource;
			List<ResourceAbility> listOfResources = new List<ResourceAbility>();

			if (schedulableResourcesDoc.GetFirst(out resource))
			{
				do
				{
					CapabilityDoc capability = AdjustSchedule.GetResourceCapability(resource, taskType);
					if (capability != null)
					{
						InsertResourceIntoList(listOfResources, new ResourceAbility(capability.Adjustment, resource));
					}
				} while (schedulableResourcesDoc.GetNext(ref resource));
			}

			return listOfResources;
		}

		/// <summary>
		/// Inserts before the first entry whose factor does not compare below the new one, keeping
		/// the list ordered by SysMath.CompareDoubles. Among equal factors, the entry inserted last
		/// comes first.
		/// </summary>
		private static void InsertResourceIntoList(List<ResourceAbility> listOfResources, ResourceAbility resourceAbility)
		{
			Int32 i = 0;
			while (i < listOfResources.Count && SysMath.CompareDoubles(AdjustSchedule.GetCombinedCrewAndAdjustment(listOfResources[i].Resource.CrewSize, listOfResources[i].Adjustment),
				AdjustSchedule.GetCombinedCrewAndAdjustment(resourceAbility.Resource.CrewSize, resourceAbility.Adjustment)) < 0)
			{
				i++;
			}

			listOfResources.Insert(i, resourceAbility);
		}

		/// <summary>
		/// Multiplier applied to work hours: one over crew size, times the share left after the
		/// percentage adjustment. Crew 2 with adjustment 20 gives 0.5 x 0.8 = 0.4, and crew 1 with
		/// adjustment 0 gives 1.
		/// </summary>
		private static Double GetCombinedCrewAndAdjustment(Int32 crewSize, Int32 adjustment)
		{
			return (1.0 / crewSize) * (1.0 - ((Double)adjustment) / 100.0);
		}

		/// <summary>
		/// Applies the delay to every task without predecessors except the given one, and records
		/// their IDs for rescheduling. Tasks with predecessors follow later through
		/// AdjustPredecessors.
		/// </summary>
		private static void SetDelayOnAllBaseTasks(ScheduleDoc scheduleDoc, Int32 delayDays, Int32 delayHours, Int32 taskID, ref List<Int32> tasksToReschedule)
		{
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask scheduleTask;
					if (phaseDoc.GetFirst(out scheduleTask))
					{
						do
						{
							if (scheduleTask.ID != taskID && scheduleTask.Predecessors.Length == 0)
							{
								scheduleTask.Delay = new TimeSpan(delayDays, delayHours, 0, 0);
								scheduleTask.AllowConflict = false;
								tasksToReschedule.Add(scheduleTask.ID);
							}
						} while (phaseDoc.GetNext(ref scheduleTask));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}
		}

		/// <summary>
		/// A task counts as assigned when its resource tag has a value whose text is not empty;
		/// ResourceID itself is not read here.
		/// </summary>
		public static Boolean IsResourceAssigned(ScheduleTask scheduleTask, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			if (scheduleTask.GetResourceTag(schedulableResourcesDoc).Tag.GetValue() == null
				|| scheduleTask.GetResourceTag(schedulableResourcesDoc).Tag.GetValue().ToString().Length == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when the time of day falls before that date's work-day start.
		/// </summary>
		private static Boolean IsBeforeWorkStartTime(ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime startOfWorkDay = GetWorkDayStartTime(scheduleTask, date, schedulableDaysDoc);
			XWDateTime startOfWorkHours = new XWDateTime(date.Year, date.Month, date.Day, startOfWorkDay.Hour, startOfWorkDay.Minute, startOfWorkDay.Second);

			if (date < startOfWorkHours)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True when the time falls after that date's work-day end, which already includes
		/// custom-day hours.
		/// </summary>
		private static Boolean IsAfterWorkEndTime(ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime endOfWorkDay = GetEndOfWorkDayTime(scheduleTask, date, schedulableDaysDoc);
			XWDateTime endOfWorkHours = new XWDateTime(date.Year, date.Month, date.Day, endOfWorkDay.Hour, endOfWorkDay.Minute, endOfWorkDay.Second);

			if (date > endOfWorkHours)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the task's custom work day for the date, matched by year, month and day. With
		/// createNew, a missing day is appended as a blank CustomWorkDay. The caller fills it in,
		/// including Day, which later lookups match on.
		/// </summary>
		public static CustomWorkDay GetCustomWorkDay(ScheduleTask scheduleTask, XWDateTime date, Boolean createNew)
		{
			CustomWorkDay customWorkDay;
			if (scheduleTask.CustomWorkDays.GetFirst(out customWorkDay))
			{
				do
				{
					if (customWorkDay.Day.Year == date.Year && customWorkDay.Day.Month == date.Month && customWorkDay.Day.Day == date.Day)
					{
						return customWorkDay;
					}
				} while (scheduleTask.CustomWorkDays.GetNext(ref customWorkDay));
			}

			if (createNew)
			{
				customWorkDay = new CustomWorkDay();
				scheduleTask.CustomWorkDays.Add(customWorkDay);
			}

			return customWorkDay;
		}

		/// <summary>
		/// Extends taskList in place with every task that depends, directly or indirectly, on a
		/// task in the list; full passes repeat until one adds nothing. Example: the list holds 1,
		/// task 2 depends on 1 and task 3 on 2. If 3 is visited before 2, the first pass adds 2,
		/// the second adds 3, and a third finds nothing more.
		/// </summary>
		private static void GetAllDescendents(ScheduleDoc scheduleDoc, ref List<Int32> taskList)
		{
			Boolean added;
			SchedulePhaseDoc phaseDoc;
			ScheduleTask task;
			do
			{
				added = false;

				if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
				{
					do
					{
						if (phaseDoc.GetFirst(out task))
						{
							do
							{
								if (!taskList.Contains(task.ID))
								{
									List<Int32> predecessors = ConvertPredecessorStringToList(task.Predecessors);

									foreach (Int32 currPredecessor in predecessors)
									{
										if (taskList.Contains(currPredecessor))
										{
											taskList.Add(task.ID);
											added = true;
											break;
										}
									}
								}
							} while (phaseDoc.GetNext(ref task));
						}
					} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
				}
			} while (added);
		}

		/// <summary>
		/// Deletes custom work days dated now or later and keeps past ones, such as those
		/// CheckForGlobalScheduleChanges creates.
		/// </summary>
		public static void RemoveCustomWorkDays(ScheduleDoc scheduleDoc)
		{
			SchedulePhaseDoc phaseDoc;
			if (scheduleDoc.SchedulePhases.GetFirst(out phaseDoc))
			{
				do
				{
					ScheduleTask taskDoc;
					if (phaseDoc.GetFirst(out taskDoc))
					{
						do
						{
							CustomWorkDay customWorkDay;
							if (taskDoc.CustomWorkDays.GetFirst(out customWorkDay))
							{
								do
								{
									if (customWorkDay.Day.DateTime >= DateTime.Now)
									{
										taskDoc.CustomWorkDays.Remove(customWorkDay);
									}
								} while (taskDoc.CustomWorkDays.GetNext(ref customWorkDay));
							}
						} while (phaseDoc.GetNext(ref taskDoc));
					}
				} while (scheduleDoc.SchedulePhases.GetNext(ref phaseDoc));
			}
		}

		/// <summary>
		/// Lists the parts of the resource's vacations that fall on the task's working hours, one
		/// entry per day. For each vacation day, the overlap comes from
		/// GetSingleDayVacationHoursOnTask. The entry starts at the later of the vacation start and
		/// the task start (on the first day) or the work-day start, and lasts that overlap. Returns
		/// null when no resource is assigned.
		/// </summary>
		public static List<VacationDoc> GetResourceTimeOffDuringTask(SchedulableResourcesDoc schedulableResourcesDoc, SchedulableDaysDoc schedulableDaysDoc, ScheduleTask scheduleTask)
		{
			if (!IsResourceAssigned(scheduleTask, schedulableResourcesDoc))
			{
				return null;
			}

			List<VacationDoc> vacationsDuringTask = new List<VacationDoc>();
			SchedulableResourceDoc resourceDoc = GetResource(schedulableResourcesDoc, scheduleTask.ResourceID);

			if (resourceDoc != null)
			{
				VacationsDoc vacations = resourceDoc.Vacations;

				VacationDoc vacation;
				if (vacations.GetFirst(out vacation))
				{
					do
					{
						for (XWDateTime day = new XWDateTime(vacation.Start); day.Date <= vacation.Stop.Date; day = day.AddDays(1))
						{
							TimeSpan timeOffOnTask = AdjustSchedule.GetSingleDayVacationHoursOnTask(scheduleTask, schedulableDaysDoc, schedulableResourcesDoc, day);
							if (timeOffOnTask > AdjustSchedule.TIMESPAN_ZERO)
							{
								VacationDoc vacationOnTask = new VacationDoc();

								if (day.Date == scheduleTask.StartDate.Date)
								{
									vacationOnTask.Start = vacation.Start > scheduleTask.StartDate ? new XWDateTime(vacation.Start) : new XWDateTime(scheduleTask.StartDate);
									vacationOnTask.Stop = vacationOnTask.Start.Add(timeOffOnTask);
								}
								else
								{
									XWDateTime workDayStart = AdjustSchedule.GetWorkDayStartTime(scheduleTask, day, schedulableDaysDoc);

									vacationOnTask.Start = vacation.Start > workDayStart ? new XWDateTime(vacation.Start) : new XWDateTime(workDayStart);
									vacationOnTask.Stop = vacationOnTask.Start.Add(timeOffOnTask);
								}

								vacationsDuringTask.Add(vacationOnTask);
							}
						}
					} while (vacations.GetNext(ref vacation));
				}
			}

			return vacationsDuringTask;
		}

		/// <summary>
		/// Reschedules the delayed task, then drops it as a predecessor from any dependent that
		/// starts before its new finish, and rebuilds those dependents with their descendants.
		/// Dependents that already start after the finish keep the dependency.
		/// </summary>
		private static void RemoveAsPredecessorIfInViolation(ScheduleDoc scheduleDoc, Int32 taskID, ScheduleTask selectedTask, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			GetNextAvailableTime(selectedTask, schedulableDaysDoc, schedulableResourcesDoc);

			List<ScheduleTask> tasks = scheduleDoc.GetAllTasks();
			List<Int32> taskIDs = new List<Int32>();
			List<Int32> preds;
			foreach (ScheduleTask task in tasks)
			{
				if (AdjustSchedule.ConvertPredecessorStringToList(task.Predecessors).Contains(taskID) && task.StartDate < selectedTask.FinishDate)
				{
					preds = AdjustSchedule.ConvertPredecessorStringToList(task.Predecessors);
					preds.Remove(taskID);
					task.Predecessors = AdjustSchedule.ConvertPredecessorListToString(preds);
					taskIDs.Add(task.ID);
				}
			}

			RebuildSchedule(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc, taskIDs);
		}

		/// <summary>
		/// Stretches a working day to end at the given time: the hours become the normal hours plus
		/// the time past the normal end, and the start stays. Example: an 8:00 to 16:00 day and a
		/// time of 17:30 give 9.5 hours.
		/// </summary>
		private static void CreateCustomWorkDayAfterWorkDayHours(ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime endOfWorkDay = GetEndOfWorkDayTime(scheduleTask, date, schedulableDaysDoc);
			XWDateTime endOfWorkHours = new XWDateTime(date.Year, date.Month, date.Day, endOfWorkDay.Hour, endOfWorkDay.Minute, endOfWorkDay.Second);

			CustomWorkDay customDayRef = GetCustomWorkDay(scheduleTask, date, true);
			customDayRef.Hours = new TimeSpan((date.Ticks - endOfWorkHours.Ticks) + GetWorkDayHours(scheduleTask, date, schedulableDaysDoc, true).Ticks);
			customDayRef.Start = GetWorkDayStartTime(scheduleTask, date, schedulableDaysDoc);
			customDayRef.Day = date;
		}

		/// <summary>
		/// Stretches a working day to begin at the given time: the start becomes that time and the
		/// hours grow by the gap to the normal start, so the day still ends at its normal end.
		/// Example: 6:30 with an 8:00 start and 8 hours gives 9.5 hours.
		/// </summary>
		private static void CreateCustomWorkDayBeforeWorkDayHours(ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime startOfWorkDay = GetWorkDayStartTime(scheduleTask, date, schedulableDaysDoc);
			XWDateTime startOfWorkHours = new XWDateTime(date.Year, date.Month, date.Day, startOfWorkDay.Hour, startOfWorkDay.Minute, startOfWorkDay.Second);

			CustomWorkDay customDayRef = GetCustomWorkDay(scheduleTask, date, true);
			customDayRef.Hours = new TimeSpan((startOfWorkHours.Ticks - date.Ticks) + GetWorkDayHours(scheduleTask, date, schedulableDaysDoc, true).Ticks);
			customDayRef.Start = date;
			customDayRef.Day = date;
		}

		/// <summary>
		/// For a start on a day with no work hours, copies the hours and start time of the nearest
		/// earlier working day onto a custom day at that date. It then calls ChangeStartDate again,
		/// which now finds work hours there. The backward search ends only when some earlier day
		/// has hours.
		/// </summary>
		private static void CreateCustomDayBasedOnStartTime(ScheduleDoc scheduleDoc, Int32 ID, ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc)
		{
			XWDateTime previousTime = new XWDateTime(date.DateTime);
			TimeSpan workDayHours;
			do
			{
				previousTime = previousTime.Subtract(AdjustSchedule.TIMESPAN_ONE_DAY);
				workDayHours = AdjustSchedule.GetWorkDayHours(scheduleTask, previousTime, schedulableDaysDoc, true);
			} while (workDayHours.Ticks == 0);

			CustomWorkDay customDayRef = AdjustSchedule.GetCustomWorkDay(scheduleTask, date, true);
			customDayRef.Hours = AdjustSchedule.GetWorkDayHours(scheduleTask, previousTime, schedulableDaysDoc, true);
			customDayRef.Start = AdjustSchedule.GetWorkDayStartTime(scheduleTask, previousTime, schedulableDaysDoc);
			customDayRef.Start = new XWDateTime(date.Year, date.Month, date.Day, customDayRef.Start.Hour, customDayRef.Start.Minute, customDayRef.Start.Second);
			customDayRef.Day = date;

			AdjustSchedule.ChangeStartDate(scheduleDoc, schedulableDaysDoc, date, ID);
		}

		/// <summary>
		/// Finish-date counterpart: copies the nearest earlier working day's hours and start time
		/// onto a custom day for the chosen date. It then re-enters ChangeFinishDate, which now
		/// finds work hours and recomputes WorkHours. The forward loop walks back up to the chosen
		/// calendar date.
		/// </summary>
		private static void CreateCustomWorkDayBasedOnFinishTime(ScheduleDoc scheduleDoc, Int32 ID, ScheduleTask scheduleTask, XWDateTime date, SchedulableDaysDoc schedulableDaysDoc, SchedulableResourcesDoc schedulableResourcesDoc)
		{
			XWDateTime previousTime = new XWDateTime(date.DateTime);
			TimeSpan workDayHours;
			do
			{
				previousTime = previousTime.Subtract(AdjustSchedule.TIMESPAN_ONE_DAY);
				workDayHours = AdjustSchedule.GetWorkDayHours(scheduleTask, previousTime, schedulableDaysDoc, true);
			} while (workDayHours.Ticks == 0);

			XWDateTime customDayHoursRef = new XWDateTime(previousTime.DateTime);
			do
			{
				previousTime = previousTime.Add(AdjustSchedule.TIMESPAN_ONE_DAY);
			} while (previousTime.Year != date.Year || previousTime.Month != date.Month || previousTime.Day != date.Day);

			CustomWorkDay customDayRef = AdjustSchedule.GetCustomWorkDay(scheduleTask, previousTime, true);
			customDayRef.Hours = AdjustSchedule.GetWorkDayHours(scheduleTask, customDayHoursRef, schedulableDaysDoc, true);
			XWDateTime workDayStart = AdjustSchedule.GetWorkDayStartTime(scheduleTask, customDayHoursRef, schedulableDaysDoc);
			customDayRef.Start = new XWDateTime(previousTime.Year, previousTime.Month, previousTime.Day, workDayStart.Hour, workDayStart.Minute, workDayStart.Second);

			customDayRef.Day = previousTime;

			AdjustSchedule.ChangeFinishDate(scheduleDoc, schedulableDaysDoc, schedulableResourcesDoc, date, ID);
		}

		/// <summary>
		/// Sums GetHoursScheduled for each day from start to finish, stepping a day at a time from
		/// the start's time of day. Example: Monday 10:00 to Wednesday 12:00 with 8-hour days gives
		/// 6 + 8 + 4 = 18.
		/// </summary>
		private static Double AdjustWorkHoursForManualFinishDate(ScheduleTask scheduleTask, SchedulableDaysDoc schedulableDaysDoc)
		{
			Double hoursAdjustment = 0;
			XWDateTime runner = new XWDateTime(scheduleTask.StartDate.DateTime);

			for (; runner <= scheduleTask.FinishDate; runner = runner.AddDays(1))
			{
				hoursAdjustment += ConvertTimeSpanToHoursDouble(AdjustSchedule.GetHoursScheduled(scheduleTask, runner, schedulableDaysDoc), 24);
			}

			return hoursAdjustment;
		}

		/// <summary>
		/// Days times DayHours, plus hours, plus minutes over 60; seconds are dropped. For 1 day 2
		/// hours 30 minutes, DayHours 8 gives 10.5 and DayHours 24 gives 26.5.
		/// </summary>
		public static Double ConvertTimeSpanToHoursDouble(TimeSpan scheduledHours, Int32 DayHours)
		{
			return (scheduledHours.Days * DayHours + scheduledHours.Hours) + scheduledHours.Minutes / 60.0;
		}

		/// <summary>
		/// Splits the value into whole hours and rounded minutes, so 2.75 gives 2 hours 45 minutes.
		/// A fraction that rounds to 60 minutes is normalized by TimeSpan into the next hour.
		/// </summary>
		public static TimeSpan ConvertHoursDoubleToTimeSpan(Double totalHours)
		{
			Int32 wholeHours = (Int32)Math.Floor(totalHours);
			totalHours -= wholeHours;
			Int32 minutes = Convert.ToInt32((totalHours * 60));
			TimeSpan result = new TimeSpan(0, wholeHours, minutes, 0);

			return result;
		}

		/// <summary>
		/// True as soon as any task has both baseline dates set.
		/// </summary>
		public static Boolean IsBaseLineSet(ScheduleDoc scheduleDoc)
		{
			List<ScheduleTask> scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask task in scheduleTasks)
			{
				if (AdjustSchedule.IsBaseLineSet(task))
				{
					return true;
				}
			}

			return false;
		}

		public static Boolean IsBaseLineSet(ScheduleTask scheduleTask)
		{
			return scheduleTask.BaseLineStart != XWDateTime.MinValue && scheduleTask.BaseLineFinish != XWDateTime.MinValue;
		}

		/// <summary>
		/// Copies each task's current start, finish and work hours into its baseline, and records
		/// the current time on the schedule.
		/// </summary>
		public static void SetBaseLine(ScheduleDoc scheduleDoc)
		{
			List<ScheduleTask> scheduleTasks = scheduleDoc.GetAllTasks();
			foreach (ScheduleTask scheduleTask in scheduleTasks)
			{
				scheduleTask.BaseLineStart = new XWDateTime(scheduleTask.StartDate);
				scheduleTask.BaseLineFinish = new XWDateTime(scheduleTask.FinishDate);
				scheduleTask.BaselineWorkHours = scheduleTask.WorkHours;
			}

			scheduleDoc.DateBaseLineSet = new XWDateTime(true);
		}

		/// <summary>
		/// Merges one source task into the target phase by name. If a task of that name exists and
		/// has no work hours, and the resources are compatible, its hours and possibly its resource
		/// are taken. Otherwise the source task goes into the conflict phase of the same name with
		/// the target's ID, where MergeConflictTask finds it. A new name updates the user's task
		/// list under an exclusive lock, gives the resource a capability for the task type, and
		/// adds the task.
		/// </summary>
		public static void MergeNewTask(IXm8State xm8State, SchedulableResourcesDoc schedulableResourcesDoc, ScheduleDoc targetDoc, SchedulePhaseDoc targetPhase, SchedulePhasesDoc conflictPhases, ScheduleTask task)
		{
			ScheduleTask targetTask;
			if (targetPhase.Get(task.Name, out targetTask))
			{
				Boolean useSourceResource;
				if (targetTask.NoWorkHours && AdjustSchedule.CanMergeResources(targetTask, task, false, out useSourceResource))
				{
					targetTask.WorkHours = task.WorkHours;
					if (useSourceResource)
					{
						targetTask.ResourceID = task.ResourceID;
					}
				}
				else
				{
					task.ID = targetTask.ID;
					conflictPhases.FindOrCreatePhase(targetPhase.Name).Add(task);
				}
				return;
			}

			XactDoc doc;
			ICoreTables coreTables = xm8State.CoreTables;

			if (coreTables.UserData.Get(xm8State.UserCode, UserDataType.ScheduleTask, out doc) && doc != null)
			{
				UserScheduleTasks userTasks = new UserScheduleTasks();
				userTasks.CloneReferenceFrom(doc);
				ScheduleMisc.UpdateUserTasks(task.Name, task.Type, ref userTasks);

				String[] lockTokens = null;
				Int32 counter = 0;
				Boolean lockCouldNotBeAcquired = false;

				// Tries the lock three times, sleeping 500 ms after each failure. If all fail, the
				// user task list is not written, but the merge still continues.
				while (!coreTables.Locks.Lock("SUT", "USE", LockTypeEnum.Exclusive, null, out lockTokens))
				{
					Thread.Sleep(500);
					counter++;
					if (counter >= 3)
					{
						lockCouldNotBeAcquired = true;
						break;
					}
				}

				try
				{
					if (!lockCouldNotBeAcquired)
					{
						coreTables.UserData.AddOrUpdate(true, xm8State.UserCode, UserDataType.ScheduleTask, userTasks);
					}
				}
				finally
				{
					// Unlock only a lock this call acquired.
					if (!lockCouldNotBeAcquired)
					{
						coreTables.Locks.Unlock("SUT", "USE");
					}
				}
			}

			if (schedulableResourcesDoc != null && task.GetResourceTag(schedulableResourcesDoc) != null)
			{
				CapabilityDoc capability = new CapabilityDoc();
				capability.Task = task.Type;

				ScheduleMisc.AddResourceCapability(schedulableResourcesDoc, task.GetResourceTag(schedulableResourcesDoc), capability);
			}

			AddTask(targetDoc, targetPhase, task);
		}

		/// <summary>
		/// Asynchronous counterpart of MergeNewTask that reports through onComplete. When the user
		/// task list cannot be loaded, the task is added without updating that list. A failed lock
		/// goes straight to UnlockTaskAndMerge; after a successful lock and save, it runs once the
		/// update has been written.
		/// </summary>
		public static void MergeNewTaskAsync(IXm8State xm8State, SchedulableResourcesDoc schedulableResourcesDoc, ScheduleDoc targetDoc, SchedulePhaseDoc targetPhase, SchedulePhasesDoc conflictPhases, ScheduleTask task, [NotNull] Action<Boolean, String> onComplete)
		{
			ScheduleTask targetTask;
			if (targetPhase.Get(task.Name, out targetTask))
			{
				Boolean useSourceResource;
				if (targetTask.NoWorkHours && AdjustSchedule.CanMergeResources(targetTask, task, false, out useSourceResource))
				{
					targetTask.WorkHours = task.WorkHours;
					if (useSourceResource)
					{
						targetTask.ResourceID = task.ResourceID;
					}
					SysAction.RunAction(onComplete, true, String.Empty);
				}
				else
				{
					task.ID = targetTask.ID;
					conflictPhases.FindOrCreatePhase(targetPhase.Name).Add(task);
					SysAction.RunAction(onComplete, false, String.Empty);
				}
				return;
			}

			XactDoc doc = new XactDoc();
			ICoreTables coreTables = xm8State.CoreTables;
			coreTables.UserData.GetAsync(xm8State.UserCode, UserDataType.ScheduleTask, (success, bytes) =>
			{
				if (!success || bytes == null || !doc.Load(bytes, true))
				{
					doc = new XactDoc();
					MergeNewTaskAddTask(schedulableResourcesDoc, task, targetDoc, targetPhase);
					SysAction.RunAction(onComplete, true, String.Empty);
					return;
				}

				UserScheduleTasks userTasks = new UserScheduleTasks();
				userTasks.CloneReferenceFrom(doc);
				ScheduleMisc.UpdateUserTasks(task.Name, task.Type, ref userTasks);

				coreTables.Locks.LockAsync("SUT", "USE", LockTypeEnum.Exclusive, null, (lockSucceded, stringArray) =>
				{
					Byte[] bytes2;

					if (lockSucceded)
					{
						if (userTasks.Save(out bytes2, true))
						{
							coreTables.UserData.AddOrUpdateAsync(true, xm8State.UserCode, UserDataType.ScheduleTask, bytes2, (updateSucceded) => UnlockTaskAndMerge(coreTables, schedulableResourcesDoc, task, targetDoc, targetPhase, onComplete));
							return;
						}
					}
					else
					{
						UnlockTaskAndMerge(coreTables, schedulableResourcesDoc, task, targetDoc, targetPhase, onComplete);
					}
				});
			});
		}

		/// <summary>
		/// Releases the lock, then adds the task and reports success whatever the unlock result.
		/// </summary>
		private static void UnlockTaskAndMerge(ICoreTables coreTables, SchedulableResourcesDoc schedulableResourcesDoc, ScheduleTask task, ScheduleDoc targetDoc,
			SchedulePhaseDoc targetPhase, Action<Boolean, String> onComplete)
		{
			coreTables.Locks.UnlockAsync("SUT", "USE", (unlockSucceded) =>
			{
				MergeNewTaskAddTask(schedulableResourcesDoc, task, targetDoc, targetPhase);
				SysAction.RunAction(onComplete, true, String.Empty);
				return;
			});
		}

		/// <summary>
		/// Shared tail of the asynchronous merge: gives the resource a capability for the task
		/// type, then adds the task with a new ID.
		/// </summary>
		private static void MergeNewTaskAddTask(SchedulableResourcesDoc schedulableResourcesDoc, ScheduleTask task, ScheduleDoc targetDoc, SchedulePhaseDoc targetPhase)
		{
			if (schedulableResourcesDoc != null && task.GetResourceTag(schedulableResourcesDoc) != null)
			{
				CapabilityDoc capability = new CapabilityDoc();
				capability.Task = task.Type;

				ScheduleMisc.AddResourceCapability(schedulableResourcesDoc, task.GetResourceTag(schedulableResourcesDoc), capability);
			}

			AddTask(targetDoc, targetPhase, task);
		}

		/// <summary>
		/// Decides whose resource survives a merge. With the same ResourceID, merge with nothing to
		/// change. With the target unassigned, merge and take the source resource. With both
		/// assigned, merge only if useSourceIfConflict, then take the source. With only the target
		/// assigned, merge and keep it.
		/// </summary>
		private static Boolean CanMergeResources(ScheduleTask targetTask, ScheduleTask sourceTask, Boolean useSourceIfConflict, out Boolean useSourceResource)
		{
			useSourceResource = false;

			if (targetTask.ResourceID.Equals(sourceTask.ResourceID))
			{
				return true;
			}
			else if (!IsResourceAssigned(targetTask, null)) // Target has no resource, overwrite with source
			{
				useSourceResource = true;
				return true;
			}
			else if (IsResourceAssigned(sourceTask, null)) // Target and Source both have resources
			{
				useSourceResource = useSourceIfConflict;
				return useSourceIfConflict;
			}

			// At this point, we know we are assigned to target and not source - keeping target value
			return true;
		}

		/// <summary>
		/// Resolves a conflict entry into the task with the same ID. It takes the entry's work
		/// hours, takes its resource when both have one, unions the predecessor lists, sorts them
		/// and checks the result for cycles. Returns false when the phase has no task with that ID;
		/// a missing phase is created.
		/// </summary>
		public static Boolean MergeConflictTask(ScheduleDoc scheduleDoc, String phaseName, ScheduleTask task)
		{
			ScheduleTask targetTask;

			SchedulePhaseDoc targetPhase = scheduleDoc.FindOrCreatePhase(phaseName);

			if (targetPhase.GetTaskFromID(task.ID, out targetTask))
			{
				targetTask.WorkHours = task.WorkHours;

				Boolean useSourceResource;
				if (CanMergeResources(targetTask, task, true, out useSourceResource))
				{
					if (useSourceResource)
					{
						targetTask.ResourceID = task.ResourceID;
					}
				}

				List<Int32> preds1 = ConvertPredecessorStringToList(targetTask.Predecessors);
				List<Int32> preds2 = ConvertPredecessorStringToList(task.Predecessors);

				foreach (Int32 pred in preds2)
				{
					if (!preds1.Contains(pred))
					{
						preds1.Add(pred);
					}
				}

				targetTask.Predecessors = AdjustSchedule.GetSortedPredecessors(preds1);
				CheckForCircularPredecessors(scheduleDoc, task, targetTask, preds1);

				return true;
			}

			return false;
		}

		/// <summary>
		/// If the merged predecessors lead back to scheduleTask, the merge is undone. When the
		/// incoming task's own predecessors already loop back, all predecessors are cleared;
		/// otherwise the incoming set replaces the merged one.
		/// </summary>
		internal static void CheckForCircularPredecessors(ScheduleDoc scheduleDoc, ScheduleTask task, ScheduleTask scheduleTask, List<Int32> mergedPreds)
		{
			Boolean matchingCircularPredecessorFound = false;
			ScheduleTask currentTask;
			foreach (Int32 currPred in mergedPreds)
			{
				if (scheduleDoc.GetTaskByID(currPred, out currentTask) &&
					HaveCircularPredecessors(scheduleTask, currentTask, scheduleDoc))
				{
					matchingCircularPredecessorFound = true;
					break;
				}
			}

			// If it got here, there is a circular predecessor and we need to try and fix by removing the conflict predecessors - choosing not to check to see if it's in the target as well
			if (matchingCircularPredecessorFound)
			{
				List<Int32> conflictPreds = ConvertPredecessorStringToList(task.Predecessors);

				foreach (Int32 conflictPred in conflictPreds)
				{
					ScheduleTask nextTask;
					if (scheduleDoc.GetTaskByID(conflictPred, out nextTask) && HaveCircularPredecessors(scheduleTask, nextTask, scheduleDoc))
					{
						scheduleTask.Predecessors = String.Empty;
						return;
					}
				}

				scheduleTask.Predecessors = task.Predecessors;
			}
		}

		/// <summary>
		/// Rebuilds predecessors after a merge, because tasks carry different IDs in the target.
		/// Each source task's counterpart is found by phase and task name, first in the conflict
		/// phases and then in the target. Each source predecessor is mapped the same way to its
		/// counterpart's ID. Predecessors without a counterpart are dropped, and the counterpart's
		/// list is replaced with the sorted result.
		/// </summary>
		public static void AddPreds(SchedulePhasesDoc sourcePhases, SchedulePhasesDoc targetPhases, SchedulePhasesDoc conflictPhases)
		{
			ScheduleTask predTask = null;
			SchedulePhaseDoc predPhase = null;
			foreach (SchedulePhaseDoc sourcePhase in sourcePhases)
			{
				String phaseName = sourcePhase.Name;
				foreach (ScheduleTask scheduleTask in sourcePhase)
				{
					ScheduleTask outputTask = null;
					String taskName = scheduleTask.Name;
					List<Int32> preds = new List<Int32>();
					SchedulePhaseDoc targetPhase;
					if (targetPhases.Get(phaseName, out targetPhase))
					{
						SchedulePhaseDoc conflictPhase;
						if ((conflictPhases.Get(phaseName, out conflictPhase) && conflictPhase.Get(taskName, out outputTask)) ||
							targetPhase.Get(taskName, out outputTask))
						{
							foreach (Int32 pred in AdjustSchedule.ConvertPredecessorStringToList(scheduleTask.Predecessors))
							{
								if (sourcePhases.GetTaskByID(pred, out predTask))
								{
									sourcePhases.GetPhaseByTaskID(pred, out predPhase);
									String pPhaseName = predPhase.Name;
									String pTaskName = predTask.Name;
									SchedulePhaseDoc tTargetPhase;
									if (targetPhases.Get(pPhaseName, out tTargetPhase))
									{
										SchedulePhaseDoc tConflictPhase;
										ScheduleTask tempTask2;
										if ((conflictPhases.Get(pPhaseName, out tConflictPhase) && tConflictPhase.Get(pTaskName, out tempTask2)) ||
											tTargetPhase.Get(pTaskName, out tempTask2))
										{
											// Example: source task 4 depends on source task 2
											// named Pour; the target task named Pour has ID 11, so
											// 11 is recorded.
											preds.Add(tempTask2.ID);
										}
									}
								}
							}
						}
					}

					if (outputTask != null)
					{
						outputTask.Predecessors = AdjustSchedule.GetSortedPredecessors(preds);
					}
				}
			}
		}

		/// <summary>
		/// Merges every source task into the target by phase and task name, with predecessors
		/// cleared because source IDs do not apply in the target. AddPreds then remaps them in one
		/// pass. Tasks that could not merge cleanly are collected in the returned conflict
		/// document.
		/// </summary>
		public static void MergeScheduleDocs(IXm8State xm8State, SchedulableResourcesDoc schedulableResourcesDoc, ScheduleDoc source, ref ScheduleDoc target, out ScheduleDoc conflict)
		{
			conflict = new ScheduleDoc();
			SchedulePhasesDoc incomingPhases = source.SchedulePhases;
			SchedulePhaseDoc phase;
			ScheduleTask task;
			if (incomingPhases.GetFirst(out phase))
			{
				SchedulePhasesDoc conflictPhases = conflict.SchedulePhases;
				do
				{
					if (phase.GetFirst(out task))
					{
						SchedulePhaseDoc targetPhase = target.FindOrCreatePhase(phase.Name);
						do
						{
							ScheduleTask taskCopy = new ScheduleTask(task);
							taskCopy.Predecessors = String.Empty;
							MergeNewTask(xm8State, schedulableResourcesDoc, target, targetPhase, conflictPhases, taskCopy);
						} while (phase.GetNext(ref task));
					}
				} while (incomingPhases.GetNext(ref phase));

				AdjustSchedule.AddPreds(incomingPhases, target.SchedulePhases, conflictPhases);
			}
		}

		/// <summary>
		/// Asynchronous merge. Loop counters are copied into locals for each task so that each
		/// callback sees its own position, and target is copied because lambdas cannot capture ref
		/// parameters. AddPreds and onComplete run from the callback of the last task of the last
		/// phase.
		/// </summary>
		public static void MergeScheduleDocsAsync([NotNull] IXm8State xm8State, [NotNull] SchedulableResourcesDoc schedulableResourcesDoc, [NotNull] ScheduleDoc source, [NotNull] ref ScheduleDoc target, [NotNull] Action<Boolean, String, ScheduleDoc> onComplete)
		{
			ScheduleDoc conflict = new ScheduleDoc();
			SchedulePhasesDoc sourcePhases = source.SchedulePhases;
			if (sourcePhases.Count > 0)
			{
				Int32 sourcePhasesCount = sourcePhases.Count;
				Int32 phasesIterator = 0;
				SchedulePhasesDoc conflictPhases = conflict.SchedulePhases;
				foreach (SchedulePhaseDoc sourcePhase in sourcePhases)
				{
					SchedulePhaseDoc targetPhase = target.FindOrCreatePhase(sourcePhase.Name);
					Int32 sourcePhaseTaskCount = sourcePhase.Count;
					Int32 tasksIterator = 0;

					foreach (ScheduleTask sourceTask in sourcePhase)
					{
						ScheduleTask taskCopy = new ScheduleTask(sourceTask);
						taskCopy.Predecessors = String.Empty;
						Int32 incrementer = phasesIterator;
						Int32 taskIncrementer = tasksIterator;
						ScheduleDoc targetDoc = target;
						AdjustSchedule.MergeNewTaskAsync(xm8State, schedulableResourcesDoc, targetDoc, targetPhase, conflictPhases, taskCopy, (completed, error) =>
						{
							if (incrementer == (sourcePhasesCount - 1) && taskIncrementer == (sourcePhaseTaskCount - 1))
							{
								AdjustSchedule.AddPreds(sourcePhases, targetDoc.SchedulePhases, conflictPhases);
								SysAction.RunAction(onComplete, completed, error, conflict);
							}
						});

						tasksIterator++;
					}

					phasesIterator++;
				}
			}
		}

		/// <summary>
		/// Hours per weekday in DayOfWeek order, with index 0 for Sunday, so the array can be
		/// indexed with (Int32)day.DayOfWeek.
		/// </summary>
		public static Int32[] GetDayOfWeekHoursArray(SchedulableDaysDoc schedulableDaysDoc)
		{
			Int32[] tempArray = {schedulableDaysDoc.SundayHours,schedulableDaysDoc.MondayHours,schedulableDaysDoc.TuesdayHours,
				schedulableDaysDoc.WednesdayHours,schedulableDaysDoc.ThursdayHours,schedulableDaysDoc.FridayHours,schedulableDaysDoc.SaturdayHours};

			return tempArray;
		}

		#endregion

		#endregion

		#region Nested Classes

		/// <summary>
		/// Per-day hours entry used by the overscheduling checks: the task name, the calendar date
		/// and the hours booked on that day.
		/// </summary>
		internal class ResourceTask
		{
			#region Constructors

			public ResourceTask()
			{

			}

			#endregion

			#region Properties

			private XWDateTime _date;
			public XWDateTime Date {
				get { return _date; }
				set { _date = value; }
			}

			private TimeSpan _time;
			public TimeSpan Time {
				get { return _time; }
				set { _time = value; }
			}

			private String _name;
			public String Name {
				get { return _name; }
				set { _name = value; }
			}

			#endregion
		}

		#endregion
	}
}
