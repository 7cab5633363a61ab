/*
 * Builds the drawable model of a Gantt chart and exports it as images. It splits the chart's date
 * range into month runs and sizes each day to fit the available width. From that it produces
 * positioned DrawingElement rectangles for the year, month and day-or-week header rows, and for
 * each task's bar, work, time-off, percent-complete and baseline sections. All geometry passes
 * through the shared Data object: building the header fills HeaderInfos, DayWidth and
 * RightSideTotalWidth, and GenerateDrawingElements builds the header first, so those values are
 * current when subclasses place chart elements. CreatePhases wraps schedule phases and tasks and
 * links predecessors by task ID, and InitializeResources loads the resource and day calendars
 * asynchronously. The image methods slice rendered header and body bitmaps into page-width PNG
 * files.
 */
#region USING DIRECTIVES

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using WpfThread = System.Threading.Thread;
using DrawingFont = iTextSharp.text.Font;

#endregion USING DIRECTIVES

namespace Ixrerio.Busi.ProjMan
{
    /// <summary>
    /// Base for chart variants: subclasses supply the start date, the left-side width and the chart
    /// elements, while this class holds the shared date-to-pixel geometry, the element builders and
    /// the export code, all reading and writing the one Data object passed in at construction.
    /// </summary>
    public abstract class GanttChartHelper
    {
        #region FIELDS

        private const float TextMargin = 0.0625f;
        private const float PdfMarginSize = 18;

        private static readonly DrawingFont PdfFont = iTextSharp.text.FontFactory.GetFont("Times-Roman", 10f, iTextSharp.text.BaseColor.Black);

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// The chart type is written onto the shared data object rather than kept here, so anything
        /// else holding the same GanttChartData sees which variant it belongs to.
        /// </summary>
        protected GanttChartHelper([NotNull] GanttChartData ganttChartData, GanttChartType ganttChartType)
        {
            Data = ganttChartData;
            Data.GanttChartType = ganttChartType;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Set only by the constructor; every builder below reads its geometry (StartTime,
        /// DayWidth, RightSideTotalWidth) from this object and stores its results back into it.
        /// </summary>
        [NotNull]
        public GanttChartData Data
        {
            get;
            private set;
        }

        public bool IsDisplayUpdating { get; set; }

        #endregion PROPERTIES

        #region METHODS

        public void ModelLoaded()
        {
            Data.Initialize();
        }

        public Action<DrawingElement> OnPhaseButtonClicked;
        /// <summary>
        /// Copied as the click handler of each task's main bar in SetupTaskInfosForSchedule, so it
        /// must be assigned before elements are generated; bars built while it is null get a null
        /// handler.
        /// </summary>
        public Action<DrawingElement> OnTaskClicked;

        /// <summary>
        /// Used as the border brush of every header cell.
        /// </summary>
        public readonly Brush SolidBlackBrush = new SolidColorBrush(Colors.Black);
        public readonly Brush SolidWhiteBrush = new SolidColorBrush(Colors.White);

        /// <summary>
        /// Accumulates header cells; CreateTopHeader replaces it with a new list on each call and
        /// the Draw...Header methods append to it, so they only make sense after that reset.
        /// </summary>
        private List<DrawingElement> _elements = new List<DrawingElement>();
        /// <summary>
        /// Only the top and left edges are drawn per cell, so neighbouring cells share one line;
        /// the right and bottom edges of the whole header come from the border rectangle added in
        /// CreateTopHeader, in screen mode only.
        /// </summary>
        private readonly Thickness _defaultTopHeaderBorderThickness = new Thickness(1, 1, 0, 0);
        /// <summary>
        /// Maps task ID to its element. AddPhase fills it, and the first task seen with a given ID
        /// wins. CreatePhases clears it first and later reads it to resolve predecessor IDs.
        /// </summary>
        private Dictionary<int, TaskInfoElement> _taskElements = new Dictionary<int, TaskInfoElement>();


        /// <summary>
        /// Total days covered by the header, i.e. the sum of the month runs built by
        /// SetHeaderInfos.
        /// </summary>
        private int GetDayCount()
        {
            var dayCount = 0;
            foreach (var headerInfo in Data.HeaderInfos)
            {
                dayCount += headerInfo.DaysInMonth;
            }
            return dayCount;
        }

        /// <summary>
        /// Invoked by UpdateDisplay; nothing in this class assigns it.
        /// </summary>
        public Action UpdateChart;

        private FontFamily fontFamily = new FontFamily("Arial");
        /// <summary>
        /// Typeface used only by MesureString for text measurement.
        /// </summary>
        private Typeface _defaultTypeface = new Typeface(new FontFamily("Microsoft San Serif"),
                                                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);


        [NotNull]
        public abstract XWDateTime GetGanttChartStartDate([NotNull] ScheduleDoc schedule);

        public abstract void DefineAndUpdateChart();

        /// <summary>
        /// Called first by GenerateDrawingElements, before the header is built.
        /// </summary>
        public abstract void DetermineLeftSideWidth();

        /// <summary>
        /// Splits StartTime..EndTime into runs of consecutive days sharing a month, stores them in
        /// Data.HeaderInfos, then sizes the days via SetDayWidth. A null start falls back to today
        /// and a null end to start plus 30 days, and both defaults are written back to Data.
        /// Example: a range from the 30th of a 31-day month to the 2nd of the next gives two runs
        /// of 2 days each, the first starting on the 30th rather than the 1st.
        /// </summary>
        private double SetHeaderInfos(double totalWidthAvailable)
        {
            var date = Data.StartTime == null ? new XWDateTime(DateTime.Today, SaveFormat.DateTime) : Data.StartTime;

            //These are being set for the unit test case.
            Data.StartTime = date;
            // A fresh list each call, so repeated header builds never accumulate runs.
            Data.HeaderInfos = new List<GanttChartHeaderInfo>();

            if (Data.EndTime == null)
            {
                Data.EndTime = new XWDateTime(Data.StartTime.AddDays(30));
            }

            // The first run begins on the start date itself, which can be mid-month; DrawDayHeader
            // relies on FirstDay.Day for its numbering.
            var headerInfo = new GanttChartHeaderInfo(new XWDateTime(date));
            // The start instant advances one whole day per step, keeping its time of day, and a
            // day is counted while that instant is not later than EndTime.
            while (date <= Data.EndTime)
            {
                // Comparing only the month is enough because the days are consecutive, so a change
                // of year always changes the month too.
                if (date.Month == headerInfo.FirstDay.Month)
                {
                    headerInfo.DaysInMonth += 1;
                }
                else
                {
                    Data.HeaderInfos.Add(headerInfo);
                    headerInfo = new GanttChartHeaderInfo(new XWDateTime(date));
                    headerInfo.DaysInMonth += 1;
                }

                date = new XWDateTime(date.AddDays(1));
            }
            // The run still open when the loop ends is added here, so the list always has at least
            // one entry, which DrawYearHeader and DrawWeekHeader index at [0].
            Data.HeaderInfos.Add(headerInfo);
            return SetDayWidth(totalWidthAvailable);
        }

        /// <summary>
        /// Spreads the available width evenly over the days but never below 18 per day, and records
        /// the resulting chart width as RightSideTotalWidth, the right clipping edge for task
        /// elements. Example: 900 over 31 days gives about 29.03 per day and a width of 900; 300
        /// over 31 days would be about 9.68, raised to 18, so the width becomes 558 and exceeds
        /// what was available.
        /// </summary>
        private double SetDayWidth(double totalWidthAvailable)
        {
            // NaN is passed straight back and leaves DayWidth and RightSideTotalWidth as they
            // were.
            if (double.IsNaN(totalWidthAvailable))
            {
                return double.NaN;
            }
            var width = 0d;
            if (Data.HeaderInfos != null && Data.HeaderInfos.Count > 0)
            {
                var dayCount = 0;
                foreach (var headerInfo in Data.HeaderInfos)
                {
                    dayCount += headerInfo.DaysInMonth;
                }
                // If every run has zero days, DayWidth keeps its previous value and the chart
                // width stays 0.
                if (dayCount > 0)
                {
                    Data.DayWidth = Math.Max(totalWidthAvailable / dayCount, 18);
                    width = dayCount * Data.DayWidth;
                }
            }
            else
            {
                // With no header runs the day width falls back to the minimum and the chart width
                // stays 0.
                Data.DayWidth = 18;
            }
            Data.RightSideTotalWidth = width;
            return width;
        }

        /// <summary>
        /// Converts a date to a horizontal pixel offset from origin, including fractions of a day;
        /// dates before origin give negative values. Example: origin at midnight on day 1 and a
        /// date at noon on day 3 is 2.5 days, so with dayWidth 20 the result is 50.
        /// </summary>
        public double GetXCoordinate([NotNull]XWDateTime origin, [NotNull]XWDateTime xwDateTime, [NotNull] double dayWidth)
        {
            return (xwDateTime.DateTime - origin.DateTime).TotalDays * dayWidth;
        }

        /// <summary>
        /// Decides the vertical offset in GetTaskYOffset; overriding it does not change whether
        /// GetBaseLineRect draws a baseline, since that method asks AdjustSchedule directly.
        /// </summary>
        protected virtual bool IsBaselineSet([NotNull] ScheduleTask task)
        {
            return AdjustSchedule.IsBaseLineSet(task);
        }


        /// <summary>
        /// With a baseline the bar starts 2 below the row top, so the bar (2 to 12) and the
        /// baseline bar drawn 2 below it (14 to 18) both stay inside the 20-pixel step used for
        /// stacking; otherwise the bar sits at 5.
        /// </summary>
        public double GetTaskYOffset([NotNull] ScheduleTask task)
        {
            if (IsBaselineSet(task))
            {
                return 2;
            }
            return 5;
        }

        /// <summary>
        /// Places one task's bar in the row at yCoord and pushes it down past any overlapping bar
        /// already in existingRects. It then clips the bar to 0..RightSideTotalWidth and fills in
        /// the task's main, work, time-off, percent and baseline elements. Returns false when the
        /// task lies wholly outside that range; nothing is then set on taskInfo and existingRects
        /// is unchanged. Either way, levels is reset to 1 and counts the sub-rows the task needed.
        /// </summary>
        public bool SetupTaskInfosForSchedule([NotNull] int yCoord, [NotNull] TaskInfoElement taskInfo, [NotNull] XWDateTime origin, double dayWidth, [NotNull]List<DrawingElement> existingRects, [NotNull] ref int levels)
        {
            levels = 1;
            var yTaskCoord = yCoord + GetTaskYOffset(taskInfo.Task);
            var xTaskCoord = GetXCoordinate(origin, taskInfo.Task.StartDate, dayWidth);
            var xTaskStop = GetXCoordinate(origin, taskInfo.Task.FinishDate, dayWidth);
            var taskWidth = xTaskStop - xTaskCoord;
            // A zero-length or reversed task still gets a 1-pixel bar, so it can be seen and takes
            // part in the overlap test.
            if (taskWidth < 1)
            {
                taskWidth = 1;
            }
            // Display next overlapping task on the schedule below this overlap.
            while (OverlappingRectangleExists(existingRects, xTaskCoord, yTaskCoord, taskWidth, TaskHeight))
            {
                // Each overlap moves the bar down one 20-pixel sub-row. Example: a task
                // overlapping two stacked bars ends two steps lower with levels 3. The test uses
                // the unclipped position and the date-span width, even for milestones.
                yTaskCoord = yTaskCoord + 20;
                levels++;
            }
            // Entirely left of the origin or right of the chart edge: not drawn.
            if (xTaskCoord + taskWidth < 0 || xTaskCoord > Data.RightSideTotalWidth)
            {
                return false;
            }
            // Example: a bar at -30 with width 100 is cut to width 70 starting at 0.
            if (xTaskCoord < 0)
            {
                taskWidth = taskWidth + xTaskCoord; // Subtract part of width which is cut off of visible screen.
                xTaskCoord = 0;
            }
            // Check to see if task extends beyond visible rectangle and if it does then make width smaller.
            if (xTaskStop > Data.RightSideTotalWidth)
            {
                taskWidth = taskWidth - (xTaskStop - Data.RightSideTotalWidth);
            }
            // TaskElement links the drawn bar back to its task info, and the click handler
            // receives this element.
            taskInfo.MainElement = new DrawingElement
            {
                Width = taskWidth,
                Height = TaskHeight,
                Left = xTaskCoord,
                Top = yTaskCoord,
                Background = GetBrush(Color.FromArgb(255, 230, 230, 230), Data.NonWorkTaskColor, 90),
                Location = GanttChartElementLocation.Center,
                PhaseButtonClicked = OnTaskClicked,
                TaskElement = taskInfo
            };

            // Milestones are recognised by this exact type string and get a fixed 11-wide rounded
            // marker with no work, time-off or percent sections. The width change comes after
            // clipping and the overlap test, so those used the milestone's date span.
            if (taskInfo.Task.Type == "Milestone")
            {
                taskInfo.MainElement.Width = MilestoneRadius * 2;
                taskInfo.MainElement.Background = GetBrush(Colors.Gray, Colors.Black, 90);
                taskInfo.MainElement.CornerRadius = new CornerRadius(5);
            }
            else
            {
                // These read Top, Height, Left and Width from MainElement, so they must run after
                // it is built; the percent bar therefore uses the clipped width.
                taskInfo.WorkSections = GetWorkSections(taskInfo, origin, dayWidth);
                taskInfo.TimeOffs = GetTimeOffSections(taskInfo, origin, dayWidth);
                taskInfo.PercentComplete = GetPercentCompleteRect(taskInfo);
            }
            // Null when the task has no baseline.
            taskInfo.BaseLine = GetBaseLineRect(origin, taskInfo, dayWidth);
            // Only bars that are drawn are recorded, so later tasks stack only against visible
            // ones.
            existingRects.Add(taskInfo.MainElement);
            return true;
        }

        /// <summary>
        /// Builds one rectangle per calendar day of the task that has scheduled hours, each as wide
        /// as the fraction of the day worked, laid inside the main bar. Days are compared by year
        /// and day of year, so the finish day is included whatever its time. Example: 8 hours on a
        /// day with dayWidth 30 gives a segment 10 wide.
        /// </summary>
        [NotNull]
        public List<DrawingElement> GetWorkSections([NotNull] TaskInfoElement taskInfo, [NotNull] XWDateTime origin, double dayWidth)
        {
            var workSectionsForTask = new List<DrawingElement>();
            var yTaskCoord = taskInfo.MainElement.Top;
            var taskHeight = taskInfo.MainElement.Height;
            var taskStart = taskInfo.Task.StartDate;
            var currentDate = new XWDateTime(taskStart);
            var taskEnd = taskInfo.Task.FinishDate;
            // One brush is shared by every segment of the task.
            var workBrush = GetBrush(Color.FromArgb(255, 230, 230, 230), Data.WorkSectionColor, 90);

            while (currentDate.Year < taskEnd.Year || (currentDate.Year == taskEnd.Year && currentDate.Date.DayOfYear <= taskEnd.Date.DayOfYear))
            {
                var hoursScheduled = AdjustSchedule.GetHoursScheduled(taskInfo.Task, currentDate, Data.SchedulableDaysDoc);
                if (hoursScheduled.TotalHours > 0)
                {
                    // Days other than the task's first begin at the working-day start reported for
                    // that date.
                    var start = AdjustSchedule.GetWorkDayStartTime(taskInfo.Task, currentDate, Data.SchedulableDaysDoc);
                    // On the first day, the segment starts at the task's actual start time rather
                    // than at the start of the working day. The test compares the full calendar
                    // date.
                    if (start.Date == taskStart.Date)
                    {
                        start = taskStart;
                    }
                    // The 1-pixel shift, together with Top + 1 and Height - 1.5 below, insets the
                    // segment slightly within the main bar.
                    var xCurrentCoord = GetXCoordinate(origin, start, dayWidth) + 1;
                    // Hours as a fraction of 24, times the day width; segments are clipped on the
                    // left only.
                    var workingHrsWidth = hoursScheduled.TotalHours / 24 * dayWidth;
                    // Do not draw elements which are off the screen to the left or if their start times are begore the current visible time.
                    if (xCurrentCoord + workingHrsWidth > 0 && xCurrentCoord < Data.RightSideTotalWidth)
                    {
                        if (xCurrentCoord < 0)
                        {
                            workingHrsWidth = workingHrsWidth + xCurrentCoord; // Subtract part of of width which is cut off off of visible screen.
                            xCurrentCoord = 0;
                        }
                        if (workingHrsWidth < 1)
                        {
                            workingHrsWidth = 1;
                        }
                        workSectionsForTask.Add(new DrawingElement
                            {
                                Width = workingHrsWidth,
                                Height = taskHeight - 1.5,
                                Left = xCurrentCoord,
                                Top = yTaskCoord + 1,
                                Background = workBrush,
                                Location = GanttChartElementLocation.Center
                            });
                    }
                }
                currentDate = new XWDateTime(currentDate.AddDays(1));
            }
            return workSectionsForTask;
        }

        /// <summary>
        /// Marks non-working stretches of a task. Consecutive days with zero scheduled hours merge
        /// into one rectangle, emitted when the next day with hours is reached; the resource's
        /// vacation periods from AdjustSchedule are added after. The walk starts on the task's
        /// start day and stops after the day whose day of year matches the finish or the chart end.
        /// Example: a Monday-to-Friday task with Wednesday off gives one rectangle for Wednesday; a
        /// run still open on the last day is not emitted.
        /// </summary>
        [NotNull]
        public List<DrawingElement> GetTimeOffSections([NotNull] TaskInfoElement taskInfo, [NotNull] XWDateTime origin, double dayWidth)
        {
            var timeOffSectionsForTask = new List<DrawingElement>();
            var yCoord = taskInfo.MainElement.Top;
            var taskHeight = taskInfo.MainElement.Height;
            var dayCount = 0;
            var loopDate = taskInfo.Task.StartDate;
            var stop = taskInfo.Task.FinishDate;
            var showingChartEndTime = Data.EndTime;

            // Start of the current zero-hour run, or null while not inside one.
            XWDateTime startZeroHrs = null;
            double startXCoord = 0;
            bool endOfTheLine = false;
            var timeOffBrush = GetBrush(Color.FromArgb(255, 230, 230, 230), Data.TimeOffColor, 90);
            while (!endOfTheLine)
            {
                var hoursScheduled = AdjustSchedule.GetHoursScheduled(taskInfo.Task, loopDate, Data.SchedulableDaysDoc);
                if (hoursScheduled.TotalHours == 0)
                {
                    if (startZeroHrs == null)
                    {
                        // The run starts at midnight, so its rectangle aligns with the day
                        // boundary whatever the task's start time.
                        startZeroHrs = new XWDateTime(loopDate.Year, loopDate.Month, loopDate.Day, 0, 0, 0);
                        startXCoord = GetXCoordinate(origin, startZeroHrs, dayWidth);
                    }
                    dayCount += 1;
                }
                // Found a day with hours scheduled, time to print the Time Off rectangle for all days before if any.
                else if (dayCount > 0)
                {
                    // Whole days times day width, truncated; example: 2 days at 29.03 gives 58.
                    var width = (int)(dayWidth * dayCount);
                    // Do not draw elements which are off the screen to the left or if their start times are begore the visible beginging time.
                    if (startXCoord + width > 0)
                    {
                        if (startXCoord < 0)
                        {
                            startXCoord = 0;
                        }
                        if (width < 1)
                        {
                            width = 1;
                        }
                        timeOffSectionsForTask.Add(new DrawingElement
                            {
                                Width = width,
                                Height = taskHeight - 2,
                                Left = startXCoord,
                                Top = yCoord + 1,
                                Background = timeOffBrush,
                                Location = GanttChartElementLocation.Center
                            });
                    }
                    dayCount = 0;
                    startZeroHrs = null;
                }
                // Only the day of year is compared, not the year; the body always runs at least
                // once, so the start day is always examined.
                if (loopDate.Date.DayOfYear == stop.Date.DayOfYear || loopDate.Date.DayOfYear == showingChartEndTime.Date.DayOfYear)
                {
                    endOfTheLine = true;
                }
                loopDate = new XWDateTime(loopDate.AddDays(1));
            }

            // Also draw the Vacation rectangles which have been allotted to this resource for this project.
            var timeOffs = AdjustSchedule.GetResourceTimeOffDuringTask(Data.SchedulableResourcesDoc, Data.SchedulableDaysDoc, taskInfo.Task);
            // A null or empty list adds nothing.
            if (timeOffs != null && timeOffs.Count > 0)
            {
                foreach (var vacationDoc in timeOffs)
                {
                    var vacationRect = GetVacationRectangle(taskInfo, origin, vacationDoc.Start, vacationDoc.Stop, dayWidth);
                    timeOffSectionsForTask.Add(vacationRect);
                }
            }
            return timeOffSectionsForTask;
        }

        /// <summary>
        /// A bar 40% of the main bar's height (Height / 2.5), centred vertically, starting at the
        /// main bar's left and as wide as the completed share of its drawn width. Example: a
        /// 10-high, 100-wide bar at 45% gives a bar 4 high at Top + 3 and 45 wide; the width is
        /// truncated to whole pixels.
        /// </summary>
        [NotNull]
        public DrawingElement GetPercentCompleteRect([NotNull] TaskInfoElement taskInfo)
        {
            var xCoord = taskInfo.MainElement.Left;
            var percentComplRectHeight = taskInfo.MainElement.Height / 2.5;
            var yCoord = taskInfo.MainElement.Top + ((taskInfo.MainElement.Height / 2) - (percentComplRectHeight / 2));
            var complWidth = (int)(taskInfo.MainElement.Width * (taskInfo.Task.PercentComplete / 100.0));
            return new DrawingElement
            {
                Width = complWidth,
                Height = percentComplRectHeight,
                Left = xCoord,
                Top = yCoord,
                Location = GanttChartElementLocation.Center,
                Background = new SolidColorBrush(Data.PercentCompleteColor)
            };
        }

        /// <summary>
        /// Draws a vacation span inside the task's bar, starting at its start date, as wide as its
        /// length in days times dayWidth, truncated and at least 1. Example: a two-day vacation at
        /// dayWidth 20 is 40 wide; an end before the start gives a negative length and so the
        /// 1-pixel minimum.
        /// </summary>
        [NotNull]
        protected DrawingElement GetVacationRectangle([NotNull] TaskInfoElement taskInfo, [NotNull] XWDateTime origin, [NotNull] XWDateTime vacationStart, [NotNull] XWDateTime vacationEnd, [NotNull] double dayWidth)
        {
            var startXCoord = GetXCoordinate(origin, vacationStart, dayWidth) + 1;
            var diff = vacationEnd.Ticks - vacationStart.Ticks; // Using Ticks to allow for negative values;
            var width = (int)(new TimeSpan(diff).TotalHours / 24 * dayWidth);
            if (width < 1)
            {
                width = 1;
            }
            return new DrawingElement
                   {
                       Width = width,
                       Height = taskInfo.MainElement.Height - 2,
                       Left = startXCoord,
                       Top = taskInfo.MainElement.Top + 1,
                       Background = GetBrush(Color.FromArgb(255, 230, 230, 230), Data.TimeOffColor, 90),
                       Location = GanttChartElementLocation.Center
                   };
        }


        /// <summary>
        /// Height of every task bar and of the overlap test; the 20-pixel step in
        /// SetupTaskInfosForSchedule leaves room below it for the baseline.
        /// </summary>
        private const int TaskHeight = 10;
        /// <summary>
        /// Half the milestone marker's width; the marker and its baseline are 11 wide.
        /// </summary>
        private const double MilestoneRadius = 5.5;

        /// <summary>
        /// Builds a bar 4 high, 2 below the main bar, spanning the baseline start to finish, or
        /// returns null when AdjustSchedule reports no baseline. The width is at least 1 and is
        /// trimmed so the bar ends at RightSideTotalWidth; milestones always use the 11-wide marker
        /// width instead. Example: a baseline from 40 to 140 with a chart width of 120 becomes 80
        /// wide.
        /// </summary>
        [NotNull]
        public DrawingElement GetBaseLineRect([NotNull] XWDateTime origin, [NotNull] TaskInfoElement taskInfo, [NotNull] double dayWidth)
        {
            if (!AdjustSchedule.IsBaseLineSet(taskInfo.Task))
            {
                return null;
            }
            var baseStartCoord = GetXCoordinate(origin, taskInfo.Task.BaseLineStart, dayWidth);
            var baseEndCoord = GetXCoordinate(origin, taskInfo.Task.BaseLineFinish, dayWidth);
            var yCoord = taskInfo.MainElement.Top + taskInfo.MainElement.Height + 2;
            var width = baseEndCoord - baseStartCoord;
            if (width < 1) // Make baseline long enough so that if it is a point you can still see the baseline.
            {
                width = 1;
            }

            // If the base line is off the printing screen fix it.
            if (baseStartCoord + width > Data.RightSideTotalWidth)
            {
                width = Data.RightSideTotalWidth - baseStartCoord;
            }

            return new DrawingElement
            {
                Width = (taskInfo.Task.Type == "Milestone") ? MilestoneRadius * 2 : width,
                Height = 4,
                Left = baseStartCoord,
                Top = yCoord,
                Background = new SolidColorBrush(Data.BaseLineColor),
                Location = GanttChartElementLocation.Center,
                BorderBrush = new SolidColorBrush(Colors.Black),
                BorderThickness = new Thickness(1)
            };
        }

        /// <summary>
        /// Axis-aligned overlap test with strict comparisons, so rectangles that only touch do not
        /// count. Example: a bar at left 0, width 50 and one at left 50 share an edge; 50 &lt; 50
        /// fails, so there is no overlap. Returns on the first hit; an empty sequence gives false.
        /// </summary>
        public bool OverlappingRectangleExists([NotNull] IEnumerable<DrawingElement> existingRectangles, double left, double top, double width, double height)
        {
            var rec1Left = left;
            var rec1Right = left + width;
            var rec1Top = top;
            var rec1Bottom = top + height;

            foreach (var rectangle in existingRectangles)
            {
                var rec2Left = rectangle.Left;
                var rec2Right = rectangle.Width + rectangle.Left;
                var rec2Top = rectangle.Top;
                var rec2Bottom = rectangle.Height + rectangle.Top;

                var overlaps = rec1Left < rec2Right && rec1Right > rec2Left && rec1Top < rec2Bottom && rec1Bottom > rec2Top;
                if (overlaps)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gradient from the first colour to the second along the given angle in degrees; 90, which
        /// every caller here uses, runs top to bottom.
        /// </summary>
        [NotNull]
        public static LinearGradientBrush GetBrush([NotNull] Color firstColor, [NotNull] Color secondColor, [NotNull] double angle)
        {
            return new LinearGradientBrush(firstColor, secondColor, angle);
        }

        /// <summary>
        /// Starts both asynchronous loads; completion is signalled only through
        /// IsResourcesPopulated and IsDaysPopulated on Data.
        /// </summary>
        public void InitializeResources()
        {
            InitializeSchedulableResources();
            InitializeSchedulableDays();
        }

        protected void InitializeSchedulableResources()
        {
            // Cleared before the request, so the flag stays false until the callback has stored a
            // document.
            Data.IsResourcesPopulated = false;

            var tempResources = new SchedulableResourcesDoc();

            // A failed request, missing bytes or a failed load all fall back to an empty document,
            // and the flag is set true in every case, so populated does not mean loaded
            // successfully.
            Action<bool, byte[]> onResourcesComplete = delegate(bool success, byte[] bytes)
                {
                    if (!success || bytes == null || !tempResources.Load(bytes, true))
                    {
                        tempResources = new SchedulableResourcesDoc();
                    }
                    Data.SchedulableResourcesDoc = tempResources;
                    Data.IsResourcesPopulated = true;
                };
            Data.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableResources, onResourcesComplete);
        }


        protected void InitializeSchedulableDays()
        {
            Data.IsDaysPopulated = false;

            var tempSchedulableDaysDoc = new SchedulableDaysDoc();

            // Same pattern as the resources load: any failure leaves an empty days document, and
            // the flag is still set.
            Action<bool, byte[]> gotSchedulableResources = delegate(bool success, byte[] bytes)
                {
                    if (!success || bytes == null || !tempSchedulableDaysDoc.Load(bytes, true))
                    {
                        tempSchedulableDaysDoc = new SchedulableDaysDoc();
                    }

                    Data.SchedulableDaysDoc = tempSchedulableDaysDoc;
                    Data.IsDaysPopulated = true;
                };
            Data.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays, gotSchedulableResources);
        }


        /// <summary>
        /// Loads one schedule by name and hands the callback the request's success flag with the
        /// parsed document. The document is null when bytes were missing or did not load, so
        /// success can be true with a null document. With a null callback no request is made.
        /// </summary>
        public void GetScheduleByNameAsync([NotNull] InstanceDataType instanceDataType, [NotNull] string scheduleName, [NotNull] Action<bool, XactDoc> onComplete)
        {
            if (onComplete == null)
                return;

            Data.Xm8State.CoreTables.InstanceData.GetAsync(instanceDataType, scheduleName, (success, name, bytes) =>
            {
                var tempSchedule = new XactDoc();
                if (!success || bytes == null || !tempSchedule.Load(bytes, true))
                {
                    tempSchedule = null;
                }

                onComplete(success, tempSchedule);
            });
        }


        /// <summary>
        /// Rebuilds Data.ResourceDocs as the distinct resources assigned to any task in AllTasks,
        /// in order of first appearance. Identity is the tag's name, value as text and numeric type
        /// together. Tasks whose resource is not found in SchedulableResourcesDoc are skipped.
        /// Example: three tasks on the same resource add it once.
        /// </summary>
        public void SetupResources()
        {
            Data.ResourceDocs.Clear();
            SchedulableResourceDoc resourceDoc = null;
            foreach (var task in Data.AllTasks)
            {
                if (AdjustSchedule.IsResourceAssigned(task, Data.SchedulableResourcesDoc))
                {
                    var resourceTag = task.GetResourceTag(Data.SchedulableResourcesDoc).Tag;
                    var tagName = resourceTag.Name;
                    var tagValue = resourceTag.GetValue().ToString();
                    var tagType = (int)resourceTag.Type;

                    if (Data.SchedulableResourcesDoc.Get(tagName, tagValue, tagType, out resourceDoc) && !ResourceAlreadyAdded(tagName, tagValue, tagType))
                    {
                        Data.ResourceDocs.Add(resourceDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan comparing the same three keys used by SetupResources, so a resource is kept
        /// once per name, value and type.
        /// </summary>
        private bool ResourceAlreadyAdded([NotNull] string tagName, [NotNull] string tagValue, int tagType)
        {
            foreach (var resource in Data.ResourceDocs)
            {
                var resourceTag = resource.TagInfo.Tag;

                var resourceTagName = resourceTag.Name;
                var resourceTagValue = resourceTag.GetValue().ToString();
                var resourceTagType = (int)resourceTag.Type;

                if (resourceTagName == tagName && resourceTagValue == tagValue && resourceTagType == tagType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The base versions of these three methods do nothing and never call onComplete.
        /// </summary>
        public virtual void SetSchedule([NotNull] string scheduleName, Action onComplete)
        {
        }

        public virtual void SchedulesSelected([NotNull] IEnumerable<string> scheduleNames, Action onComplete)
        {
        }

        public virtual void SetSchedule([CanBeNull] ScheduleDoc schedule)
        {
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so it cannot become null between
        /// the check and the call.
        /// </summary>
        public void UpdateDisplay()
        {
            var updateChart = UpdateChart;
            if (updateChart != null)
            {
                updateChart();
            }
        }

        /// <summary>
        /// Deteremines the size for the given string.
        /// </summary>
        /// <param name="text"> The text for which the string size should be returned. (must not be null)</param>
        /// <returns> Returns the size of the given text. </returns>
        protected Size MesureString([NotNull] string text)
        {
            // Measured at size 12 in the field typeface and the current thread's culture.
            var formattedText = new FormattedText(
                text,
                WpfThread.CurrentThread.CurrentCulture,
                FlowDirection.LeftToRight,
                _defaultTypeface,
                12,
                null);

            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Produces the full element list: header cells first, then the subclass's chart elements.
        /// DetermineLeftSideWidth runs first, and the header is built before GenerateChartElements,
        /// so DayWidth, HeaderInfos and RightSideTotalWidth are current when chart elements are
        /// placed.
        /// </summary>
        [NotNull]
        public List<DrawingElement> GenerateDrawingElements(bool forReport)
        {
            var elements = new List<DrawingElement>();
            DetermineLeftSideWidth();

            // The report flag is set only while the header is built and then restored, so
            // Data.DrawingForReport keeps its old value afterwards; chart elements get forReport
            // as a parameter instead.
            var usedForReportHold = Data.DrawingForReport;
            Data.DrawingForReport = forReport;
            List<DrawingElement> rectTopHeader = CreateTopHeader(Data.TopHeaderTotalWidth);
            Data.DrawingForReport = usedForReportHold;

            if (rectTopHeader != null)
            {
                elements.AddRange(rectTopHeader);
            }

            var drawingElements = GenerateChartElements(forReport);
            if (drawingElements != null)
            {
                elements.AddRange(drawingElements);
            }
            return elements;
        }

        [NotNull]
        public abstract List<DrawingElement> GenerateChartElements(bool forReport);

        /// <summary>
        /// Creates the top date represented in years, months or days.
        /// </summary>
        /// <param name="totalWidthAvailable"> The total width available to draw on.</param>
        /// <returns> Returns a list of drawing elements to display the header.</returns>
        [NotNull]
        public List<DrawingElement> CreateTopHeader(double totalWidthAvailable)
        {
            _elements = new List<DrawingElement>();

            // From here on the width is the actual chart width from SetDayWidth, which can exceed
            // the width passed in because of the 18-per-day minimum.
            totalWidthAvailable = SetHeaderInfos(totalWidthAvailable);

            if (!Data.DrawingForReport)
            {
                // Screen headers fade to a darker grey than report headers.
                Data.TopHeaderBackgroundBrush = GetBrush(Colors.White, Color.FromArgb(255, 160, 160, 160), 90);
            }
            else
            {
                Data.TopHeaderBackgroundBrush = GetBrush(Colors.White, Color.FromArgb(255, 230, 230, 230), 90);
            }
            // The year view has two rows (years, months) of 25.5 and the other views three rows of
            // 17, so the header is 51 high either way.
            Data.TopHeaderRowHeight = Data.TopHeaderDisplayType == TopHeaderDisplay.Years ? 25.5 : 17;

            DrawYearHeader();
            DrawMonthHeader(Data.TopHeaderRowHeight);

            // The third row sits below the year row at 0 and the month row at one row height.
            var y = 2 * Data.TopHeaderRowHeight;
            if (Data.TopHeaderDisplayType != TopHeaderDisplay.Years)
            {
                // Days gets one cell per day; any other non-year view gets weekly cells.
                if (Data.TopHeaderDisplayType == TopHeaderDisplay.Days)
                {
                    DrawDayHeader(y);
                }
                else
                {
                    DrawWeekHeader(y);
                }
                y += Data.TopHeaderRowHeight;
            }

            // The following element is a rectangle to be used as the border around the entire top header.
            if (!Data.DrawingForReport)
            {
                // HeaderTotalHeight and the outer border are only set when not drawing for a
                // report.
                Data.HeaderTotalHeight = y;
                var borderRect = new DrawingElement
                {
                    Width = totalWidthAvailable,
                    Height = y,
                    BorderBrush = SolidBlackBrush,
                    BorderThickness = new Thickness(0, 0, 1, 1),
                    Background = new SolidColorBrush(Colors.Transparent),
                    Location = GanttChartElementLocation.Top
                };

                _elements.Add(borderRect);
            }
            return _elements;
        }

        /// <summary>
        /// Draws one cell per week, closing a cell on each Saturday and on the last day, labelled
        /// with its first and last dates. Nothing is drawn unless the first run's FirstDay equals
        /// Data.StartTime. Example: a range starting on a Wednesday with dayWidth 20 gives a first
        /// cell from Wednesday to Saturday, 80 wide; a one-day cell shows only one date.
        /// </summary>
        private void DrawWeekHeader(double y)
        {
            var dayCount = GetDayCount();
            var dateFormat = XWDateTime.GetShortMonthDayPattern();
            if (dayCount > 0 && Data.HeaderInfos[0].FirstDay == Data.StartTime)
            {
                double tempWidth = 0d;
                double width = 0d;
                var firstDay = Data.HeaderInfos[0].FirstDay;
                var text = "";

                for (var i = 0; i < dayCount; i++)
                {
                    width += Data.DayWidth;

                    if (string.IsNullOrEmpty(text))
                    {
                        // The label starts with the first date of the new week.
                        text = firstDay.ToString(dateFormat);
                    }

                    if (firstDay.DayOfWeek == DayOfWeek.Saturday || i == dayCount - 1)
                    {
                        // More than one day in the cell, so the closing date is appended.
                        if (width > Data.DayWidth)
                        {
                            text = text + " - " + firstDay.ToString(dateFormat);
                        }

                        _elements.Add(new DrawingElement
                                      {
                                          Width = width,
                                          Height = Data.TopHeaderRowHeight,
                                          Left = tempWidth,
                                          Top = y,
                                          Background = Data.TopHeaderBackgroundBrush,
                                          BorderThickness = _defaultTopHeaderBorderThickness,
                                          BorderBrush = SolidBlackBrush,
                                          Text = text
                                      });
                        // Reset so the next day opens a new label, and advance the left edge past
                        // the finished cell.
                        text = "";
                        tempWidth += width;
                        width = 0;
                    }
                    firstDay = new XWDateTime(firstDay.AddDays(1));
                }
            }
        }

        /// <summary>
        /// One numbered cell per day, counting up from each run's FirstDay.Day; example: a first
        /// run starting on the 28th with 4 days shows 28, 29, 30, 31.
        /// </summary>
        private void DrawDayHeader(double y)
        {
            double tempWidth = 0d;
            foreach (var headerInfo in Data.HeaderInfos)
            {
                var dayCount = headerInfo.DaysInMonth;
                var startDay = headerInfo.FirstDay.Day;
                for (var i = 0; i < dayCount; i++)
                {
                    _elements.Add(new DrawingElement
                                  {
                                      Width = Data.DayWidth,
                                      Height = Data.TopHeaderRowHeight,
                                      Left = tempWidth,
                                      Top = y,
                                      Background = Data.TopHeaderBackgroundBrush,
                                      BorderThickness = _defaultTopHeaderBorderThickness,
                                      BorderBrush = SolidBlackBrush,
                                      Text = (startDay + i).ToString()
                                  });
                    tempWidth += Data.DayWidth;
                }
            }
        }

        /// <summary>
        /// Merges consecutive month runs of the same year into one cell, emitting a cell when the
        /// year changes and the final one after the loop. Example: runs of 30 and 31 days in one
        /// year, then 10 in the next, at dayWidth 20, give cells 1220 wide at 0 and 200 wide at
        /// 1220.
        /// </summary>
        private void DrawYearHeader()
        {
            double width = 0;
            double tempWidth = 0;
            // Indexes [0], relying on SetHeaderInfos always leaving at least one run.
            var tempYear = Data.HeaderInfos[0].FirstDay.Year.ToString();
            foreach (var headerInfo in Data.HeaderInfos)
            {
                if (tempYear == headerInfo.FirstDay.Year.ToString())
                {
                    width += headerInfo.DaysInMonth * Data.DayWidth;
                }
                else
                {
                    _elements.Add(new DrawingElement
                                  {
                                      Height = Data.TopHeaderRowHeight,
                                      Width = width,
                                      Text = tempYear,
                                      Left = tempWidth,
                                      Top = 0,
                                      Location = GanttChartElementLocation.Top,
                                      Background = Data.TopHeaderBackgroundBrush,
                                      BorderThickness = _defaultTopHeaderBorderThickness,
                                      BorderBrush = SolidBlackBrush
                                  });
                    tempYear = headerInfo.FirstDay.Year.ToString();
                    // This adds the width of the year just closed to the running offset.
                    tempWidth += width;
                    // The new year's cell starts with the width of the month that triggered the
                    // change.
                    width = headerInfo.DaysInMonth * Data.DayWidth;
                }
            }

            _elements.Add(new DrawingElement
                          {
                              Height = Data.TopHeaderRowHeight,
                              Width = width,
                              Text = tempYear,
                              Left = tempWidth,
                              Top = 0,
                              Location = GanttChartElementLocation.Top,
                              Background = Data.TopHeaderBackgroundBrush,
                              BorderThickness = _defaultTopHeaderBorderThickness,
                              BorderBrush = SolidBlackBrush
                          });
        }

        /// <summary>
        /// One cell per month run, labelled with the full month name in the current culture and
        /// placed end to end from 0; a partial first or last month is only as wide as its days.
        /// </summary>
        private void DrawMonthHeader(double y)
        {
            double width = 0;
            foreach (var headerInfo in Data.HeaderInfos)
            {
                var monthText = headerInfo.FirstDay.ToString("MMMM");
                _elements.Add(new DrawingElement
                              {
                                  Width = headerInfo.DaysInMonth * Data.DayWidth,
                                  Height = Data.TopHeaderRowHeight,
                                  Left = width,
                                  Top = y,
                                  Text = monthText,
                                  Background = Data.TopHeaderBackgroundBrush,
                                  BorderThickness = _defaultTopHeaderBorderThickness,
                                  BorderBrush = SolidBlackBrush,
                                  Location = GanttChartElementLocation.Top
                              });

                width += headerInfo.DaysInMonth * Data.DayWidth;
            }
        }

        /// <summary>
        /// Wraps every schedule in Data.ScheduleDocs as a ScheduleDocElement holding one
        /// PhaseInfoElement per phase and a TaskInfoElement per task. It then links each task
        /// element to the elements of its predecessor tasks. Elements are appended to
        /// Data.ScheduleDocElements, while the task ID map is rebuilt from scratch.
        /// </summary>
        public void CreatePhases()
        {
            _taskElements.Clear();
            SchedulePhaseDoc phase;
            SchedulePhasesDoc phases;
            ScheduleDocElement scheduleElement;
            foreach (var schedule in Data.ScheduleDocs)
            {
                phases = schedule.SchedulePhases;
                scheduleElement = new ScheduleDocElement(schedule);
                // Added before its phases are checked, so a schedule with no phases still has an
                // element, with an empty phase list.
                Data.ScheduleDocElements.Add(scheduleElement);

                if (!phases.GetFirst(out phase))
                {
                    // A schedule with no phases is skipped, and processing moves on to the next
                    // schedule.
                    continue;
                }
                do
                {
                    // AddPhase returns null for a phase with no tasks, and that null is still
                    // added; the predecessor pass skips such entries.
                    scheduleElement.PhaseElements.Add(AddPhase(phase));
                } while (schedule.SchedulePhases.GetNext(ref phase));
            }

            // set the predessesors of the tasks to their respective task elements
            string[] predecessors;
            {
                // The pass runs after all schedules are processed, so a predecessor can be a task
                // from any phase or schedule.
                var predecID = 0;
                foreach (var scheduleElement2 in Data.ScheduleDocElements)
                {
                    foreach (var phase1 in scheduleElement2.PhaseElements)
                    {
                        if (phase1 == null) continue;
                        foreach (var taskElement in phase1.TaskElements)
                        {
                            if (string.IsNullOrEmpty(taskElement.Task.Predecessors)) continue;
                            // The list is created only for tasks that name predecessors.
                            taskElement.Predecessors = new List<TaskInfoElement>();
                            // The field is a comma-separated list of task IDs; entries that do not
                            // parse or name an unknown ID are dropped. Example: "3,7,x" links
                            // tasks 3 and 7 if both exist.
                            predecessors = taskElement.Task.Predecessors.Split(',');
                            foreach (var predec in predecessors)
                            {
                                if (int.TryParse(predec, out predecID) && _taskElements.ContainsKey(predecID))
                                {
                                    taskElement.Predecessors.Add(_taskElements[predecID]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps a phase and its tasks, registering each task in _taskElements. A task whose ID is
        /// already registered, in this or an earlier phase, is left out of this phase entirely.
        /// Returns null for a phase with no tasks; otherwise the phase starts expanded.
        /// </summary>
        [NotNull]
        private PhaseInfoElement AddPhase([NotNull] SchedulePhaseDoc phaseDoc)
        {
            var schedulePhase = new PhaseInfoElement(phaseDoc);
            ScheduleTask task;
            if (!phaseDoc.GetFirst(out task))
            {
                return null;
            }
            do
            {
                var taskElement = new TaskInfoElement(task);
                if (!_taskElements.ContainsKey(task.ID))
                {
                    _taskElements.Add(task.ID, taskElement);
                    schedulePhase.TaskElements.Add(taskElement);
                }
            } while (phaseDoc.GetNext(ref task));
            schedulePhase.IsExpanded = true;

            return schedulePhase;
        }



        #region IMAGE METHODS

        /// <summary>
        /// Cuts the rendered header and body into pages no wider than maxPixelWidth, each repeating
        /// the left-side legend, and returns one composed bitmap per page. The slice width is
        /// maxPixelWidth minus the legend width, rounded down to whole days so no day is split
        /// between pages. Example: 1008 with a 200-wide legend leaves 808, and at dayWidth 18 the
        /// remainder 16 is removed, giving slices of 792, 44 days each. Left and bottom borders are
        /// drawn onto the legend bitmap first.
        /// </summary>
        [NotNull]
        public List<BitmapSource> RenderImages(int maxPixelWidth, [NotNull] GanttChartRenderTargetBitmaps ganttChartParts, double dayWidth, double chartHeight)
        {
            var bitmapSources = new List<BitmapSource>();

            var headerBitmap = ganttChartParts.Header;
            var leftSide = ganttChartParts.Left;
            var bodyBitmap = ganttChartParts.Body;
            CreateBorderOnRenderTargetBitmap(leftSide, new Thickness(1, 0, 0, 1));

            var leftSideWidth = (int)leftSide.Width; // The width of the legend section of the image.
            maxPixelWidth = maxPixelWidth - leftSideWidth;
            var remainder = maxPixelWidth % dayWidth; // The remainder from the part of the width of the image which is available to draw the Gantt chart display
            maxPixelWidth = maxPixelWidth - (int)remainder; // This is being done to the width of the Gantt chart part only.

            for (int x = 0; x < headerBitmap.Width; x = x + maxPixelWidth)
            {
                // The last slice takes whatever width remains.
                int width = (int)(headerBitmap.Width - x);

                if (width > maxPixelWidth)
                {
                    width = maxPixelWidth;
                }

                // Header and body slices share the same horizontal range, so each page's columns
                // line up.
                var croppedHeader = new CroppedBitmap(headerBitmap, new Int32Rect(x, 0, width, (int)headerBitmap.Height));
                var borderedHeader = CreateBorderAroundBitmap(croppedHeader, new Thickness(1, 1, 1, 0));
                var headerBitmapHeight = (int)borderedHeader.Height;

                var croppedBody = new CroppedBitmap(bodyBitmap, new Int32Rect(x, 0, width, (int)bodyBitmap.Height));
                var borderedBody = CreateBorderAroundBitmap(croppedBody, new Thickness(1, 0, 1, 1));

                // Page size: slice plus legend wide, bordered header plus chartHeight tall, filled
                // white first.
                var bitMapToShowOn = new WriteableBitmap(width + leftSideWidth, (int)(borderedHeader.Height + chartHeight), 96, 96, PixelFormats.Pbgra32, BitmapPalettes.Halftone256Transparent);

                // A white bordered block of the header's height fills the top-left corner above
                // the legend.
                var leftSidePlaceHolder = new WriteableBitmap((int)leftSideWidth, (int)headerBitmap.Height, 96, 96, PixelFormats.Pbgra32, BitmapPalettes.Halftone256Transparent);
                CreateWhiteWriteableBitmap(leftSidePlaceHolder);
                var borderedLeftSidePlaceHolder = CreateBorderAroundBitmap(leftSidePlaceHolder, new Thickness(1, 1, 0, 1));
                CreateWhiteWriteableBitmap(bitMapToShowOn);
                // Order on the page: corner block, header to its right, body under the header,
                // legend under the corner block.
                DrawBitmapOnWriteableBitmap(bitMapToShowOn, borderedLeftSidePlaceHolder, new Int32Rect(0, 0, (int)borderedLeftSidePlaceHolder.Width, (int)borderedLeftSidePlaceHolder.Height));
                DrawBitmapOnWriteableBitmap(bitMapToShowOn, borderedHeader, new Int32Rect(leftSideWidth, 0, (int)borderedHeader.Width, headerBitmapHeight));
                DrawBitmapOnWriteableBitmap(bitMapToShowOn, borderedBody, new Int32Rect(leftSideWidth, headerBitmapHeight, (int)borderedBody.Width, (int)chartHeight));
                DrawBitmapOnWriteableBitmap(bitMapToShowOn, leftSide, new Int32Rect(0, headerBitmapHeight, leftSideWidth, (int)chartHeight));

                bitmapSources.Add(bitMapToShowOn);
            }
            return bitmapSources;
        }

        /// <summary>
        /// Copies all of source's pixels into rect of the target. Stride is bytes per row rounded
        /// up to a whole byte; example: 100 pixels at 32 bits is (3200 + 7) / 8 = 400. The bytes
        /// are written without conversion, so source must use the target's pixel format and rect
        /// must match source's pixel size.
        /// </summary>
        public static void DrawBitmapOnWriteableBitmap([NotNull] WriteableBitmap writeableBitmap, [NotNull] BitmapSource source, Int32Rect rect)
        {
            Int32 stride = (source.PixelWidth * source.Format.BitsPerPixel + 7) / 8;
            Byte[] pixelArray = new Byte[source.PixelHeight * stride];
            source.CopyPixels(pixelArray, stride, 0);
            writeableBitmap.WritePixels(rect, pixelArray, stride, 0);
        }

        /// <summary>
        /// Renders source through an Image into a new 96-dpi bitmap of the same size, then draws
        /// the border on top. An element outside any visual tree gets no layout pass, so Measure,
        /// Arrange and UpdateLayout must run before Render or nothing would be drawn.
        /// </summary>
        [NotNull]
        public BitmapSource CreateBorderAroundBitmap([NotNull] BitmapSource source, [NotNull] Thickness borderthickness)
        {
            var renderBitmap = new RenderTargetBitmap(
                        (int)source.Width,
                        (int)source.Height,
                        96,
                        96,
                        PixelFormats.Pbgra32);

            var image = new System.Windows.Controls.Image
            {
                Source = source,
                Stretch = Stretch.None
            };

            image.Measure(new Size(renderBitmap.Width, renderBitmap.Height));
            image.Arrange(new Rect(0, 0, renderBitmap.Width, renderBitmap.Height));
            image.UpdateLayout();

            renderBitmap.Render(image);

            CreateBorderOnRenderTargetBitmap(renderBitmap, borderthickness);

            return renderBitmap;
        }

        /// <summary>
        /// Fills the whole bitmap with white by rendering a white Border at the bitmap's pixel size
        /// and dpi and copying those pixels in.
        /// </summary>
        public static void CreateWhiteWriteableBitmap([NotNull] WriteableBitmap bitmap)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;
            var renderBitmap = new RenderTargetBitmap(
                        bitmap.PixelWidth,
                        bitmap.PixelHeight,
                        bitmap.DpiX,
                        bitmap.DpiY,
                        PixelFormats.Default);

            var border = new Border();

            border.Background = new SolidColorBrush(Colors.White);
            border.Width = width;
            border.Height = height;
            border.Measure(new Size(width, height));
            border.Arrange(new Rect(0, 0, width, height));
            border.UpdateLayout();

            renderBitmap.Render(border);
            DrawBitmapOnWriteableBitmap(bitmap, renderBitmap, new Int32Rect(0, 0, (int)width, (int)bitmap.Height));
        }

        /// <summary>
        /// Renders a Border with only an outline over the bitmap's existing content.
        /// RenderTargetBitmap.Render draws on top without clearing, and the Border has no
        /// background, so only the chosen sides are painted. Example: Thickness(1, 0, 0, 1) adds
        /// left and bottom edges.
        /// </summary>
        [NotNull]
        public static void CreateBorderOnRenderTargetBitmap([NotNull] RenderTargetBitmap bitmap, [NotNull] Thickness thickness)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;

            var border = new Border();
            border.BorderThickness = thickness;
            border.BorderBrush = new SolidColorBrush(Colors.Black);
            border.Width = width;
            border.Height = height;
            border.Measure(new Size(width, height));
            border.Arrange(new Rect(0, 0, width, height));
            border.UpdateLayout();

            bitmap.Render(border);
        }

        /// <summary>
        /// Paged export: 10.5 at 96 pixels per inch gives pages 1008 pixels wide, including the
        /// legend.
        /// </summary>
        public void CreateExportImageFiles([NotNull] GanttChartRenderTargetBitmaps element, [NotNull] GanttChartData data)
        {
            const float width = 10.5f;
            var maxPixelWidth = (int)(width * 96);

            var bitmapSources = RenderImages(maxPixelWidth, element, data.DayWidth, data.ChartHeight);
            SaveFilesToHardDrive(bitmapSources, element, data.IsUsedForTesting);
        }

        /// <summary>
        /// Single-image export: int.MaxValue as the page width yields one slice covering the whole
        /// chart.
        /// </summary>
        public void CreateExportSingleImage([NotNull] GanttChartRenderTargetBitmaps element, [NotNull] GanttChartData data)
        {
            var bitmapSources = RenderImages(int.MaxValue, element, data.DayWidth, data.ChartHeight);
            SaveFilesToHardDrive(bitmapSources, element, data.IsUsedForTesting);
        }

        /// <summary>
        /// Writes each bitmap as a PNG. One bitmap uses FileName as given; with several, _1, _2 and
        /// so on are inserted before every ".png" in the name. In test mode the images are encoded
        /// but nothing is written, and File.Create replaces an existing file.
        /// </summary>
        private void SaveFilesToHardDrive([NotNull] List<BitmapSource> bitmaps, [NotNull] GanttChartRenderTargetBitmaps element, bool usedForTesting)
        {
            int i = 1;
            foreach (var bitmap in bitmaps)
            {
                var stream = new PngBitmapEncoder();
                stream.Frames.Add(BitmapFrame.Create(bitmap));

                string fileName = string.Empty;
                if (bitmaps.Count == 1)
                {
                    fileName = element.FileName;
                }
                else
                {
                    fileName = element.FileName.Replace(".png", string.Format("_{0}.png", i));
                }

                if (!usedForTesting)
                {
                    using (var fileStream = File.Create(fileName))
                    {
                        stream.Save(fileStream);
                    }
                }

                i++;
            }
        }
        #endregion  IMAGE METHODS
        #endregion METHODS
    }
}
