/*
 * Builds the summary form of the Gantt chart, where each loaded schedule, and each resource that
 * has tasks, becomes one group drawn as a single band. SetSchedule or SchedulesSelected fill the
 * shared Data object with schedules, tasks and the date window. DefineAndUpdateChart turns these
 * into ScheduleDocElement groups and then calls UpdateDisplay. GenerateChartElements lays the
 * groups out top to bottom in rows 20 units high and records the total in Data.ChartHeight, and
 * DetermineLeftSideWidth sizes the name column from the same groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using System.Windows.Documents.Serialization;

namespace Ixrerio.Busi.ProjMan
{
    public class GanttChartSummaryHelper : GanttChartHelper
    {
        public GanttChartSummaryHelper([NotNull]GanttChartData ganttChartData)
            : base(ganttChartData, GanttChartType.Summary)
        {
        }

        /// <summary>
        /// With no schedule, the window runs 30 days from now. Otherwise it spans from
        /// GetGanttChartStartDate to one day after the latest baseline or finish date.
        /// SchedulableDaysDoc is replaced only when a schedule is given.
        /// </summary>
        public override void SetSchedule([CanBeNull]ScheduleDoc schedule)
        {
            if (schedule != null) { Data.SchedulableDaysDoc = schedule.PrevSchedulableDaysDoc; }

            Data.ScheduleDocs = new List<ScheduleDoc>();
            if (schedule == null)
            {
                Data.StartTime = new XWDateTime(DateTime.Now, SaveFormat.DateTime);
                Data.EndTime = new XWDateTime(Data.StartTime.AddDays(30));
            }
            else
            {
                Data.ScheduleDocs.Add(schedule);
                Data.StartTime = GetGanttChartStartDate(schedule);
                Data.EndTime = ScheduleMisc.GetLatestBaselineOrFinishDate(schedule).AddDays(1);
            }
        }

        /// <summary>
        /// Resets the schedule state, then runs the callback at once on the result of
        /// GetSchedulesByName, so all the work, including onComplete, happens before this method
        /// returns.
        /// </summary>
        public override void SchedulesSelected([NotNull]IEnumerable<String> scheduleNames, Action onComplete)
        {
            Data.ScheduleNames = scheduleNames.ToList();

            Data.ScheduleDocElements.Clear();

            Data.ScheduleDocs = new List<ScheduleDoc>();

            List<ScheduleTask> allTasks = new List<ScheduleTask>();

            Action<IEnumerable<byte[]>> GetByteArrayCallback = delegate (IEnumerable<byte[]> byteArrays)
            {
                if (byteArrays != null)
                {
                    foreach (byte[] array in byteArrays)
                    {
                        var schedule = new ScheduleDoc();
                        // Null arrays and arrays that fail to load are skipped without error.
                        if (array != null && schedule.Load(array, true))
                        {
                            Data.ScheduleDocs.Add(schedule);

                            var tasks = schedule.GetAllTasks();
                            allTasks.AddRange(tasks);
                        }
                    }
                }

                // AllTasks is set before DefineAndUpdateChart because the resource groups are
                // built from it.
                Data.AllTasks = allTasks;
                SetupResources();
                DefineAndUpdateChart();

                if (onComplete != null) { onComplete(); }
            };

            GetByteArrayCallback(AdjustSchedule.GetSchedulesByName(Data.Xm8State, scheduleNames));
        }

        /// <summary>
        /// Rebuilds the groups from scratch: one per schedule holding all of its tasks, then one
        /// per resource doc, kept only when it has at least one task.
        /// </summary>
        public override void DefineAndUpdateChart()
        {
            Data.ScheduleDocElements.Clear();

            if (Data.ShowSchedules)
            {
                foreach (ScheduleDoc schedule in Data.ScheduleDocs)
                {
                    var scheDocBelrinex = new ScheduleDocElement(schedule);
                    Data.ScheduleDocElements.Add(scheDocBelrinex);

                    IList<ScheduleTask> tasks = schedule.GetAllTasks();
                    foreach (ScheduleTask task in tasks)
                    {
                        scheDocBelrinex.TaskElements.Add(new TaskInfoElement(task));
                    }
                }
            }

            if (Data.ShowResources)
            {
                foreach (SchedulableResourceDoc resourceDoc in Data.ResourceDocs)
                {
                    var resInto = new ScheduleDocElement(resourceDoc, Data.AllTasks);
                    if (resInto.TaskElements.Count > 0)
                    {
                        Data.ScheduleDocElements.Add(resInto);
                    }
                }
            }

            UpdateDisplay();
        }

        [NotNull]
        public override XWDateTime GetGanttChartStartDate([NotNull]ScheduleDoc schedule)
        {
            // When NumPriorDays is positive, the start moves back that many days from the earliest
            // baseline or start date, so 5 gives five days earlier. A zero or negative count, or
            // no SchedulableDays instance data, moves it back one day.
            XactDoc xactDoc;
            var schedulableDaysDoc = new SchedulableDaysDoc();
            if (Data.Xm8State.CoreTables.InstanceData.Get(InstanceDataType.SchedulableDays, out xactDoc))
            {
                schedulableDaysDoc.CloneReferenceFrom(xactDoc);
                return ScheduleMisc.GetEarliestBaselineOrStartDate(schedule).AddDays(schedulableDaysDoc.NumPriorDays > 0 ? 0 - schedulableDaysDoc.NumPriorDays : -1);
            }
            return ScheduleMisc.GetEarliestBaselineOrStartDate(schedule).AddDays(-1);
        }

        [NotNull]
        public override List<DrawingElement> GenerateChartElements(bool forReport)
        {
            var toReturn = new List<DrawingElement>();

            // Collects the work sections and time offs placed so far in the current group; it is
            // cleared per group and handed to each SetupTaskInfosForSchedule call.
            var elements = new List<DrawingElement>();

            // Rows are 20 units high. rows counts the rows used by earlier groups, and top is the
            // y of the current group.
            int maxRows = 1, rows = 0, top = 0;
            int taskRows;

            foreach (ScheduleDocElement docBelrinex in Data.ScheduleDocElements)
            {
                // maxRows starts at 1, so a group with no placed tasks still takes one row.
                maxRows = 1;
                taskRows = 0;

                elements.Clear();

                // The band and name cell are added now and given Top and Height after the task
                // loop, once the group's row count is known. Since both are references, setting
                // them later updates the entries already in the list.
                var rightItem = new DrawingElement()
                {
                    Width = Data.RightSideTotalWidth
                    ,
                    Left = 0
                    ,
                    Background = SolidWhiteBrush
                    ,
                    Location = GanttChartElementLocation.Center
                    ,
                    BorderBrush = SolidBlackBrush
                    ,
                    BorderThickness = new Thickness(1, 0, 1, 1)
                };

                toReturn.Add(rightItem);

                var leftItem = new DrawingElement()
                {
                    Left = 0
                    ,
                    Width = Data.LeftSideTotalWidth
                    ,
                    Location = GanttChartElementLocation.Left
                    ,
                    Background = SolidWhiteBrush
                    ,
                    BorderBrush = SolidBlackBrush
                    ,
                    BorderThickness = new Thickness(1, 0, 0, 1)
                    ,
                    Text = docBelrinex.Name
                };

                toReturn.Add(leftItem);

                foreach (TaskInfoElement taskEn in docBelrinex.TaskElements)
                {
                    // Tasks for which this call returns false add nothing. taskRows comes back
                    // through ref, and the largest value decides the group height.
                    if (SetupTaskInfosForSchedule(checked(rows * 20), taskEn, Data.StartTime, Data.DayWidth, elements, ref taskRows))
                    {
                        if (taskRows > maxRows) { maxRows = taskRows; }

                        toReturn.Add(taskEn.MainElement);

                        if (taskEn.WorkSections != null)
                        {
                            elements.AddRange(taskEn.WorkSections);
                            toReturn.AddRange(taskEn.WorkSections);
                        }
                        if (taskEn.TimeOffs != null)
                        {
                            elements.AddRange(taskEn.TimeOffs);
                            toReturn.AddRange(taskEn.TimeOffs);
                        }
                        if (taskEn.BaseLine != null)
                        {
                            toReturn.Add(taskEn.BaseLine);
                        }
                        if (taskEn.PercentComplete != null)
                        {
                            toReturn.Add(taskEn.PercentComplete);
                        }
                        // Every task except a milestone gets an extra border-only element over its
                        // main bar.
                        if (taskEn.Task.Type != "Milestone")
                        {
                            toReturn.Add(new DrawingElement()
                            {
                                Width = taskEn.MainElement.Width,
                                Left = taskEn.MainElement.Left,
                                Height = taskEn.MainElement.Height,
                                Top = taskEn.MainElement.Top,
                                BorderThickness = new Thickness(1),
                                BorderBrush = SolidBlackBrush,
                                Location = GanttChartElementLocation.Center
                            });
                        }

                        string predecessors = taskEn.Predecessors == null ? RS.NONE : taskEn.Task.Predecessors;

                        string resourceTag = AdjustSchedule.IsResourceAssigned(taskEn.Task, Data.SchedulableResourcesDoc)
                            ? taskEn.Task.GetResourceTag(Data.SchedulableResourcesDoc).Tag.GetValue().ToString() : RS.NONE;

                        // The tooltip holds six lines: name, start, finish, resource tag,
                        // predecessors and percent complete, with RS.NONE when no resource is
                        // assigned.
                        List<String> tipElements = new List<String>();
                        tipElements.Add(taskEn.Task.Name);
                        tipElements.Add(string.Format("{0} {1}", RS.PROJMAN_UI_START, taskEn.Task.StartDate));
                        tipElements.Add(string.Format("{0} {1}", RS.PROJMAN_UI_END, taskEn.Task.FinishDate));
                        tipElements.Add(string.Format("{0} {1}", RS.PROJMAN_UI_RESOURCE, resourceTag));
                        tipElements.Add(string.Format("{0} {1}", RS.PROJMAN_UI_PREDECESSORS, predecessors));
                        tipElements.Add(string.Format("{0}: {1}%", RS.PROJMAN_PERCENT_COMPLETE, taskEn.Task.PercentComplete));
                        taskEn.MainElement.ToolTip = tipElements;
                    }
                }

                // For example, a group whose tasks need 3 rows, after 2 earlier rows, gets Top 40
                // and Height 60, and the next group starts at 100.
                int height = checked(maxRows * 20);

                rows = checked(rows + maxRows);

                leftItem.Top = top;
                leftItem.Height = height;

                rightItem.Top = top;
                rightItem.Height = height;

                top = checked(rows * 20);
            }

            // After the last group, top equals all rows used times 20, or 0 when there are no
            // groups.
            Data.ChartHeight = top;

            return toReturn;
        }

        public override void DetermineLeftSideWidth()
        {
            // Names are measured for width, with 80 as the floor and 20 added as padding, so names
            // of widths 60 and 130 give 150.
            var max = 80d;

            foreach (ScheduleDocElement docElement in Data.ScheduleDocElements)
            {
                var size = MesureString(docElement.Name);
                if (max < size.Width) { max = size.Width; }
            }

            Data.LeftSideTotalWidth = max + 20;
        }
    }
}
