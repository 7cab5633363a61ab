/*
 * Builds the detail Gantt chart for one named schedule. SetSchedule looks the schedule up, sets
 * the chart's date range and task list in the shared Data object, and then calls
 * DefineAndUpdateChart, which runs the base class's CreatePhases and UpdateDisplay.
 * GenerateChartElements turns the phase and task elements in Data into a flat list of
 * DrawingElement rectangles in two passes. The first pass emits the rows with their bars and
 * labels and stores each task's bar on its element. The second pass reads those stored bars to
 * place red predecessor connectors. DetermineLeftSideWidth sizes the label column from the same
 * texts that the rows display.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using Core.Sys;

    using Ixrerio.Data;
    using Ixrerio.Data.Res;

    public class GanttChartDetailHelper : GanttChartHelper
    {
        public GanttChartDetailHelper([NotNull] GanttChartData ganttChartData)
            : base(ganttChartData, GanttChartType.Detail)
        {
        }

        [NotNull]
        public override XWDateTime GetGanttChartStartDate([NotNull] ScheduleDoc schedule)
        {
            // The chart starts NumPriorDays before the earliest baseline or start date when that
            // count is positive, and one day before it otherwise; with NumPriorDays of 3 and an
            // earliest date of the 10th, the chart starts on the 7th.
            return ScheduleMisc.GetEarliestBaselineOrStartDate(schedule).AddDays(Data.SchedulableDaysDoc.NumPriorDays > 0 ? 0 - Data.SchedulableDaysDoc.NumPriorDays : -1);
        }

        /// <summary>
        /// Loads one schedule by name and rebuilds the chart for it; onComplete runs after the
        /// chart is rebuilt, whether or not the schedule was found.
        /// </summary>
        public override void SetSchedule([NotNull] string scheduleName, Action onComplete)
        {
            // set the generalized properties on the data object
            Data.ScheduleNames = new List<string> { scheduleName };

            // Elements and documents from the previous schedule are discarded before the new one
            // is loaded.
            Data.ScheduleDocElements.Clear();
            Data.ScheduleDocs = new List<ScheduleDoc>();
            var allTasks = new List<ScheduleTask>();
            // The lambda is called once, synchronously, with the result of the lookup below.
            Action<bool, XactDoc> createSchedules = (success, doc) =>
                {
                    var scheduleDoc = new ScheduleDoc();

                    // When no schedule is found, the chart is still rebuilt with no tasks and
                    // onComplete still runs; StartTime and EndTime keep whatever values they had.
                    if (doc == null)
                    {
                        Data.AllTasks = new List<ScheduleTask>();
                        DefineAndUpdateChart();
                        onComplete.RunAction();
                        return;
                    }

                    // The looked-up schedule is taken into a new ScheduleDoc through
                    // CloneReferenceFrom before that ScheduleDoc is stored in Data.ScheduleDocs.
                    scheduleDoc.CloneReferenceFrom(doc);
                    Data.ScheduleDocs.Add(scheduleDoc);

                    var scheduleTasks = scheduleDoc.GetAllTasks();
                    Data.StartTime = GetGanttChartStartDate(scheduleDoc);
                    // The range ends one day past the latest baseline or finish date, so that date
                    // lies inside the chart.
                    Data.EndTime = ScheduleMisc.GetLatestBaselineOrFinishDate(scheduleDoc).AddDays(1);
                    allTasks.AddRange(scheduleTasks);
                    Data.AllTasks = allTasks;
                    DefineAndUpdateChart();
                    onComplete.RunAction();
                };
            ScheduleDoc doc1 = AdjustSchedule.GetScheduleByName(Data.Xm8State, scheduleName);
            createSchedules(doc1 != null, doc1);
        }

        [NotNull]
        public override List<DrawingElement> GenerateChartElements(bool forReport)
        {
            // Rows are laid out top to bottom, 20 units each: one row per phase and one per drawn
            // task of an expanded phase. curY holds the top of the next row and ends up as
            // Data.ChartHeight. Every X position comes from GetXCoordinate, measured from midnight
            // of Data.StartTime with Data.DayWidth.
            double leftSideWidth = Data.LeftSideTotalWidth;
            var returnList = new List<DrawingElement>();
            int curY = 0;
            var date = new XWDateTime(Data.StartTime.Date);
            foreach (ScheduleDocElement scheduleDocElement in Data.ScheduleDocElements)
            {
                foreach (PhaseInfoElement phaseInfoElement in scheduleDocElement.PhaseElements)
                {
                    // Null phase entries are skipped and get no row.
                    if (phaseInfoElement != null)
                    {
                        // background and expander
                        returnList.Add(
                            new DrawingElement
                            {
                                Left = 0,
                                Top = curY,
                                Width = leftSideWidth,
                                Height = 20,
                                Location = GanttChartElementLocation.Left,
                                BorderBrush = SolidBlackBrush,
                                BorderThickness = new Thickness(0, 0, 0, 1),
                                Text = phaseInfoElement.Name
                            });
                        // Frames the button column cell, 21 wide, on its left and bottom.
                        returnList.Add(
                            new DrawingElement
                            {
                                Left = 0,
                                Top = curY,
                                Height = 20,
                                Width = 21,
                                Location = GanttChartElementLocation.Button,
                                BorderBrush = SolidBlackBrush,
                                BorderThickness = new Thickness(1, 0, 0, 1)
                            });
                        // Frames the phase row across the whole time area.
                        returnList.Add(
                            new DrawingElement
                            {
                                Left = 0,
                                Top = curY,
                                Width = Data.RightSideTotalWidth,
                                Height = 20,
                                Location = GanttChartElementLocation.Center,
                                BorderBrush = SolidBlackBrush,
                                BorderThickness = new Thickness(1, 0, 1, 1)
                            });

                        // An 11x11 expander box at (5, curY+4); it carries the phase and
                        // OnPhaseButtonClicked, so a click on it reaches this phase.
                        returnList.Add(
                            new DrawingElement
                            {
                                Left = 5,
                                Top = curY + 4,
                                Width = 11,
                                Height = 11,
                                Location = GanttChartElementLocation.Button,
                                BorderBrush = SolidBlackBrush,
                                BorderThickness = new Thickness(1),
                                PhaseButtonClicked = OnPhaseButtonClicked,
                                PhaseElement = phaseInfoElement,
                            });

                        // A horizontal stroke through the middle of the box draws a minus sign.
                        returnList.Add(
                            new DrawingElement
                            {
                                Left = 7,
                                Top = curY + 9,
                                Width = 7,
                                Height = 1,
                                Location = GanttChartElementLocation.Button,
                                BorderBrush = SolidBlackBrush,
                                BorderThickness = new Thickness(0, 1, 0, 0)
                            });
                        // A collapsed phase also gets a vertical stroke at x 10, which turns the
                        // minus into a plus.
                        if (!phaseInfoElement.IsExpanded)
                        {
                            returnList.Add(
                                new DrawingElement
                                {
                                    Left = 10,
                                    Top = curY + 6,
                                    Width = 1,
                                    Height = 7,
                                    Location = GanttChartElementLocation.Button,
                                    BorderBrush = SolidBlackBrush,
                                    BorderThickness = new Thickness(1, 0, 0, 0),
                                });
                        }

                        // phase divider
                        double startX = GetXCoordinate(date, phaseInfoElement.StartDateTime, Data.DayWidth);
                        // The phase bar runs from the phase start to its finish date with delay,
                        // as read by PhaseInfoElement.
                        double endX = GetXCoordinate(date, phaseInfoElement.EndDateTime, Data.DayWidth);
                        double width = endX - startX;
                        int dividerY = curY + 10;
                        // A bar running past the right edge is cut off there and gets no end tick;
                        // otherwise a 2x6 tick marks its end. Example: startX 100 and endX 160
                        // with a right side width of 140 give width 40 and no tick; with a right
                        // side width of 200, the width stays 60 and the tick sits at Left 158.
                        if (startX + width > Data.RightSideTotalWidth)
                        {
                            width = Data.RightSideTotalWidth - startX;
                        }
                        else
                        {
                            returnList.Add(
                                new DrawingElement
                                {
                                    Width = 2,
                                    Height = 6,
                                    Left = endX - 2,
                                    Top = dividerY,
                                    Location = GanttChartElementLocation.Center,
                                    Background = SolidBlackBrush,
                                });
                        }

                        // Keeps the phase bar at least 1 wide, including when the phase ends
                        // before it starts.
                        if (width < 1)
                        {
                            width = 1;
                        }

                        returnList.Add(
                            new DrawingElement
                            {
                                Width = width,
                                Height = 3,
                                Left = startX,
                                Top = dividerY,
                                Location = GanttChartElementLocation.Center,
                                Background = SolidBlackBrush,
                            });
                        // A 2x6 start tick at the left end of the bar.
                        returnList.Add(
                            new DrawingElement
                            {
                                Width = 2,
                                Height = 6,
                                Left = startX,
                                Top = dividerY,
                                Location = GanttChartElementLocation.Center,
                                Background = SolidBlackBrush,
                            });

                        // Moves past the phase row; the phase's task rows follow below it.
                        curY += 20;
                        // create row for each task
                        foreach (TaskInfoElement taskInfoElement in phaseInfoElement.TaskElements)
                        {
                            // ParentPhase is set for every task, collapsed phases included,
                            // because the connector pass reads each predecessor's
                            // ParentPhase.IsExpanded.
                            taskInfoElement.ParentPhase = phaseInfoElement;
                            // Tasks of a collapsed phase get no row.
                            if (phaseInfoElement.IsExpanded)
                            {
                                double taskStartingX = GetXCoordinate(date, taskInfoElement.Task.StartDate, Data.DayWidth);
                                double taskFinishingX = GetXCoordinate(date, taskInfoElement.Task.FinishDate, Data.DayWidth);
                                width = taskFinishingX - taskStartingX;
                                // A finish before the start gives a bar 1 wide; a task whose start
                                // and finish map to the same X keeps width 0.
                                if (width < 0)
                                {
                                    width = 1;
                                }

                                // A bar wholly left of the time area, or starting past its right
                                // edge, gets no row and does not advance curY, so the next task
                                // takes this row.
                                if (taskStartingX + width < 0 || taskStartingX > Data.RightSideTotalWidth)
                                {
                                    continue;
                                }

                                // A bar crossing the right edge is cut off there.
                                if (taskStartingX + width > Data.RightSideTotalWidth)
                                {
                                    width = Data.RightSideTotalWidth - taskStartingX;
                                }

                                // The bar is 10 high and is placed inside the row by
                                // GetTaskYOffset. A click on it calls OnTaskClicked with this
                                // element.
                                taskInfoElement.MainElement = new DrawingElement
                                {
                                    Width = width,
                                    Height = 10,
                                    Left = taskStartingX,
                                    Top = curY + GetTaskYOffset(taskInfoElement.Task),
                                    Background = GetBrush(Color.FromArgb(255, 230, 230, 230), Data.NonWorkTaskColor, 90),
                                    BorderThickness = new Thickness(1),
                                    BorderBrush = SolidBlackBrush,
                                    PhaseButtonClicked = OnTaskClicked,
                                    TaskElement = taskInfoElement,
                                    Location = GanttChartElementLocation.Center
                                };

                                // A milestone is drawn as an 11-wide rounded marker with a
                                // gray-to-black brush and has no work, time-off or percent
                                // sections.
                                if (taskInfoElement.Task.Type == "Milestone")
                                {
                                    taskInfoElement.MainElement.Width = 11;
                                    taskInfoElement.MainElement.Background = GetBrush(Colors.Gray, Colors.Black, 90);
                                    taskInfoElement.MainElement.CornerRadius = new CornerRadius(5);
                                    returnList.Add(taskInfoElement.MainElement);
                                }
                                else
                                {
                                    // The work, time-off and percent-complete pieces are kept on
                                    // the task element and also appended to the list after the
                                    // bar.
                                    taskInfoElement.WorkSections = GetWorkSections(taskInfoElement, date, Data.DayWidth);
                                    taskInfoElement.TimeOffs = GetTimeOffSections(taskInfoElement, date, Data.DayWidth);
                                    taskInfoElement.PercentComplete = GetPercentCompleteRect(taskInfoElement);
                                    // add to main list
                                    returnList.Add(taskInfoElement.MainElement);
                                    returnList.AddRange(taskInfoElement.WorkSections);
                                    returnList.AddRange(taskInfoElement.TimeOffs);
                                    returnList.Add(taskInfoElement.PercentComplete);
                                }

                                // might need to add the base line
                                taskInfoElement.BaseLine = GetBaseLineRect(date, taskInfoElement, Data.DayWidth);
                                // GetBaseLineRect can return null; in that case no baseline is
                                // drawn.
                                if (taskInfoElement.BaseLine != null)
                                {
                                    returnList.Add(taskInfoElement.BaseLine);
                                }

                                // The label text uses the same "Name (ID)" format that
                                // DetermineLeftSideWidth measures.
                                returnList.Add(new DrawingElement
                                {
                                    Left = 0,
                                    Top = curY,
                                    Text = $"{taskInfoElement.Task.Name} ({taskInfoElement.Task.ID})",
                                    Width = Data.LeftSideTotalWidth,
                                    Height = 20,
                                    Location = GanttChartElementLocation.Left,
                                    BorderBrush = SolidBlackBrush,
                                    BorderThickness = new Thickness(0, 0, 0, 1)
                                });
                                returnList.Add(
                                    new DrawingElement
                                    {
                                        Width = Data.RightSideTotalWidth,
                                        Top = curY,
                                        Left = 0,
                                        BorderBrush = SolidBlackBrush,
                                        Height = 20,
                                        Location = GanttChartElementLocation.Center,
                                        BorderThickness = new Thickness(1, 0, 1, 1),
                                    });
                                returnList.Add(
                                    new DrawingElement
                                    {
                                        Left = 0,
                                        Top = curY,
                                        Width = 21,
                                        Height = 20,
                                        Location = GanttChartElementLocation.Button,
                                        BorderBrush = SolidBlackBrush,
                                        BorderThickness = new Thickness(1, 0, 0, 1)
                                    });

                                // tool tip
                                string predSection = taskInfoElement.Predecessors != null
                                                         ? taskInfoElement.Task.Predecessors
                                                         : RS.NONE;
                                // The predecessor line shows the task's own predecessor text when
                                // the element has predecessor links, and RS.NONE otherwise; the
                                // resource line shows the value of the task's resource tag when a
                                // resource is assigned, and RS.NONE otherwise.
                                string resourceSection = AdjustSchedule.IsResourceAssigned(taskInfoElement.Task, null) ? ((object)taskInfoElement.Task.GetResourceTag(null).Tag.GetValue()).ToString() : RS.NONE;
                                var tt = new List<string>();
                                tt.Add(taskInfoElement.Task.Name);
                                tt.Add(string.Format("{0} {1}", RS.PROJMAN_UI_START, taskInfoElement.Task.StartDate));
                                tt.Add(string.Format("{0} {1}", RS.PROJMAN_UI_END, taskInfoElement.Task.FinishDate));
                                tt.Add(string.Format("{0} {1}", RS.PROJMAN_UI_RESOURCE, resourceSection));
                                tt.Add(string.Format("{0} {1}", RS.PROJMAN_UI_PREDECESSORS, predSection));
                                tt.Add(string.Format("{0}: {1}%", RS.PROJMAN_PERCENT_COMPLETE, taskInfoElement.Task.PercentComplete));
                                // The tool tip is attached only to the main bar.
                                taskInfoElement.MainElement.ToolTip = tt;

                                curY = curY + 20;
                            }
                        }
                    }
                }
            }

            // The height covers every row emitted: phase rows and drawn task rows.
            Data.ChartHeight = curY;
            // Second pass, for connectors: it covers every task of an expanded phase, including
            // tasks that the first pass skipped because they lay outside the time area.
            var phasesToDraw = from phases in Data.ScheduleDocElements
                               from phase in phases.PhaseElements
                               where phase != null && phase.IsExpanded
                               from task in phase.TaskElements
                               select task;

            foreach (TaskInfoElement taskInfoElement in phasesToDraw)
            {
                if (taskInfoElement.Predecessors == null)
                {
                    continue;
                }

                // Each connector of this task takes the current value of one of these counters and
                // then raises it by 5. Successive vertical legs therefore stand 5 units further
                // right and do not overlap.
                double subH = 0; // Height subtraction
                double addW = 0; // Width Addition

                // Links are drawn only to predecessors in expanded phases that have a bar.
                IEnumerable<TaskInfoElement> elements = from x in taskInfoElement.Predecessors
                                                        where x.ParentPhase.IsExpanded && x.MainElement != null
                                                        select x;

                // Predecessors in the lowest rows come first, so the first connector gets the
                // smallest offset.
                IEnumerable<TaskInfoElement> orderedElements = from x in elements orderby x.MainElement.Top descending select x;
                foreach (TaskInfoElement predecessor in orderedElements)
                {
                    TaskInfoElement taskTop;
                    TaskInfoElement taskBottom;
                    double y;
                    // y is how far below the upper bar's top the vertical leg starts: 5, the
                    // middle of the 10-high bar, when the predecessor is above, and 10, the bar's
                    // bottom, when this task is above.
                    if (taskInfoElement.MainElement.Top > predecessor.MainElement.Top)
                    {
                        taskTop = predecessor;
                        taskBottom = taskInfoElement;
                        y = 5;
                    }
                    else
                    {
                        taskTop = taskInfoElement;
                        taskBottom = predecessor;
                        y = 10;
                    }

                    TaskInfoElement taskLeft;
                    TaskInfoElement taskRight;
                    double legacy;
                    // taskLeft holds the bar with the larger Left, and taskRight holds the other;
                    // the horizontal leg leaves from taskRight's right end.
                    if (taskInfoElement.MainElement.Left > predecessor.MainElement.Left)
                    {
                        taskLeft = taskInfoElement;
                        taskRight = predecessor;
                    }
                    else
                    {
                        taskLeft = predecessor;
                        taskRight = taskInfoElement;
                    }

                    // For a milestone both counters are reset before each predecessor, so every
                    // connector of a milestone starts with an offset of 0.
                    if (taskInfoElement.Task.Type == "Milestone")
                    {
                        subH = 0;
                        addW = 0;
                    }

                    // When the upper bar is also taskLeft, the offset comes from subH; otherwise
                    // it comes from addW.
                    if (taskTop == taskLeft)
                    {
                        legacy = subH;
                        subH += 5;
                    }
                    else
                    {
                        legacy = addW;
                        addW += 5;
                    }

                    // Example: a predecessor at Left 50, Width 30, Top 40, and this task at Left
                    // 120, Top 80, with no earlier connector. taskTop and taskRight are the
                    // predecessor and legacy is 0, so width2 = 120 - 80 + 5 = 45, height2 = 40 and
                    // x2 = 80. The leg runs from (80,45) right to 125, then down 35 to Top 80,
                    // where the dot sits.
                    double width2 = taskLeft.MainElement.Left - (taskRight.MainElement.Left + taskRight.MainElement.Width) + 5 + legacy;
                    double height2 = taskBottom.MainElement.Top - taskTop.MainElement.Top;
                    double x2 = taskRight.MainElement.Left + taskRight.MainElement.Width;
                    // A gap that is still negative after the 5-unit step is drawn with no
                    // horizontal length.
                    if (width2 < 0)
                    {
                        width2 = 0;
                    }

                    // The horizontal leg sits at the vertical middle of taskRight's bar.
                    returnList.Add(
                        new DrawingElement
                        {
                            Width = width2,
                            Height = 1,
                            Left = x2,
                            Top = taskRight.MainElement.Top + 5,
                            BorderBrush = new SolidColorBrush(Colors.Red),
                            BorderThickness = new Thickness(0, 1, 0, 0),
                            Location = GanttChartElementLocation.Center
                        });
                    // The vertical leg stands at the end of the horizontal leg and starts y below
                    // the upper bar's top; it is height2 - 5 long.
                    returnList.Add(
                        new DrawingElement
                        {
                            Width = 1,
                            Height = height2 - 5,
                            Left = x2 + width2,
                            Top = taskTop.MainElement.Top + y,
                            BorderBrush = new SolidColorBrush(Colors.Red),
                            BorderThickness = new Thickness(1, 0, 0, 0),
                            Location = GanttChartElementLocation.Center
                        });

                    // A 3x3 dot marks the arrow end: at the top of the vertical leg when the upper
                    // bar is taskLeft, and otherwise at the top edge of the lower bar.
                    if (taskTop == taskLeft)
                    {
                        returnList.Add(
                            new DrawingElement
                            {
                                Width = 3,
                                Height = 3,
                                Left = x2 + width2 - 1,
                                Top = taskTop.MainElement.Top + y - 1.5,
                                Background = new SolidColorBrush(Colors.Red),
                                Location = GanttChartElementLocation.Center
                            });
                    }
                    else
                    {
                        returnList.Add(
                            new DrawingElement
                            {
                                Width = 3,
                                Height = 3,
                                Left = x2 + width2 - 1,
                                Top = taskBottom.MainElement.Top - 1.5,
                                Background = new SolidColorBrush(Colors.Red),
                                Location = GanttChartElementLocation.Center
                            });
                    }
                }
            }

            return returnList;
        }

        #region Public Methods and Operators

        /// <summary>
        /// Runs CreatePhases before UpdateDisplay; SetSchedule calls this after it has replaced
        /// Data.AllTasks and the date range.
        /// </summary>
        public override void DefineAndUpdateChart()
        {
            CreatePhases();
            UpdateDisplay();
        }

        public override void DetermineLeftSideWidth()
        {
            // The label column is at least 80 wide, widens to the longest phase name or task
            // label, and gets 20 more. Tasks of collapsed phases are measured too, so expanding a
            // phase does not change the width. Example: a longest label of 130 gives 150, and
            // labels all under 80 give 100.
            double width = 80;
            foreach (ScheduleDocElement scheduleDocElement in Data.ScheduleDocElements)
            {
                foreach (PhaseInfoElement phaseInfoElement in scheduleDocElement.PhaseElements)
                {
                    if (phaseInfoElement != null)
                    {
                        Size measure = MesureString(phaseInfoElement.Name);
                        if (width < measure.Width)
                        {
                            width = measure.Width;
                        }

                        foreach (TaskInfoElement taskInfoElement in phaseInfoElement.TaskElements)
                        {
                            // Measures the same "Name (ID)" text that a task row shows.
                            Size taskMeasure = MesureString(string.Format("{0} ({1})", taskInfoElement.Task.Name, taskInfoElement.Task.ID));
                            if (width < taskMeasure.Width)
                            {
                                width = taskMeasure.Width;
                            }
                        }
                    }
                }
            }

            Data.LeftSideTotalWidth = width + 20;
        }

        #endregion
    }
}
