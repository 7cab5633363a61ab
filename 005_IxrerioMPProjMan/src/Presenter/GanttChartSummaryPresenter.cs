/*
 * Drives the summary Gantt chart. It keeps the shown date window, the schedule and resource
 * toggles and the chosen schedule names in the shared chart data, and asks the chart helper to
 * redraw when they change. The start and end setters hold the window to at most 365 days by moving
 * the other end. The minimum and maximum dates they publish let a view keep each end within that
 * span. Clicking a task or choosing schedules builds a child presenter and hands it to a
 * caller-supplied action to show. After a task editor closes, the current schedules are reloaded
 * so the chart shows the edits.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Core.Sys;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Busi.ProjMan;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class GanttChartSummaryPresenter : GanttChartPresenter, ICleanUpPresenter
    {
        /// <summary>
        /// This is invoked with no null check, so it must be assigned before ChooseScheduleCommand
        /// runs.
        /// </summary>
        public Action<ScheduleSLManagerPresenter> ShowChooseSchedules;

        DateTime _maxDate;
        DateTime _minDate;

        [NotNull]
        public ICommand ChooseScheduleCommand { get { return _ChooseScheduleCommand; } set { _ChooseScheduleCommand = value; } }
        [NotNull]
        ICommand _ChooseScheduleCommand;

        public GanttChartSummaryPresenter([NotNull] GanttChartModel model)
            : base(model, GanttChartType.Summary)
        {
            ChooseScheduleCommand = new RelayCommand(ChooseSchedulesClicked);

            // Routes task clicks from the chart helper into the task editor flow in OnTaskClicked.
            Helper.OnTaskClicked = OnTaskClicked;

            // This goes through the property setter, so the flag is stored in the chart data and
            // the chart is defined and drawn once during construction.
            ShowSchedules = true;
        }

        public override void Initialized()
        {
        }


        public bool ShowSchedules
        {
            get { return Data.ShowSchedules; }
            set
            {
                Data.ShowSchedules = value;
                OnChange("ShowSchedules");

                Helper.DefineAndUpdateChart();
            }
        }

        public bool ShowResources
        {
            get { return Data.ShowResources; }
            set
            {
                Data.ShowResources = value;
                OnChange("ShowResources");

                Helper.DefineAndUpdateChart();
            }
        }

        [NotNull]
        public XWDateTime StartTime
        {
            get { return Data.StartTime; }
            set
            {
                // Assigning an equal value stores and redraws nothing, but the StartTime change
                // notification below is still raised.
                if (Data.StartTime != value)
                {
                    Data.StartTime = value;

                    if (Data.EndTime != null)
                    {
                        // TimeSpan.Days counts whole days truncated toward zero. A gap of 365 days
                        // and some hours therefore passes, and an end less than a full day before
                        // the start counts as 0 and is left as is.
                        TimeSpan timeDiff = Data.EndTime.Subtract(Data.StartTime);

                        // Example: with the end 400 days after the new start, the end is moved to
                        // start plus 365 days. The nested EndTime setter then sees exactly 365
                        // days and takes its last branch, which refreshes the bounds and display,
                        // so this branch does not refresh them itself.
                        if (timeDiff.Days > 365)
                            EndTime = StartTime.AddDays(365);                            
                        else if (timeDiff.Days < 0)
                            EndTime = StartTime;
                        else
                        {
                            UpdateMinAndMaxTimes();
                            UpdateDisplay();
                        }
                            
                    }
                    else
                    {
                        // With no end set there is nothing to clamp, so only the bounds and
                        // display are refreshed.
                        UpdateMinAndMaxTimes();
                        UpdateDisplay();
                    }

                    
                }

                OnChange("StartTime");
            }
        }

        [NotNull]
        public XWDateTime EndTime
        {
            get { return Data.EndTime; }
            set
            {
                if (Data.EndTime != value)
                {
                    Data.EndTime = value;

                    if (Data.StartTime != null)
                    {
                        // Mirrors the StartTime setter. A window over 365 days pulls the start to
                        // 365 days before the new end, and an end before the start drags the start
                        // to it. The nested StartTime call does the refresh.
                        TimeSpan timeDiff = Data.EndTime.Subtract(Data.StartTime);

                        if (timeDiff.Days > 365)
                            StartTime = EndTime.AddDays(-365);                          
                        else if (timeDiff.Days < 0)
                            StartTime = EndTime;
                        else
                        {
                            UpdateMinAndMaxTimes();
                            UpdateDisplay();
                        }

                    }
                    else
                    {
                        UpdateMinAndMaxTimes();
                        UpdateDisplay();
                    }
                }

                OnChange("EndTime");
            }
        }

        void UpdateMinAndMaxTimes()
        {           
            // MinDate is the earliest start within 365 days of the current end, and MaxDate is the
            // latest end within 365 days of the current start; the time of day is dropped.
            // Example: an end on day 400 gives a MinDate of day 35.
            if (Data.EndTime != null)
                MinDate = Data.EndTime.AddDays(-365).Date;

            if(Data.StartTime != null)
                MaxDate = Data.StartTime.AddDays(365).Date;
        }

        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                _maxDate = value;

                OnChange("MaxDate");
            }
        }

        public DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                _minDate = value;

                OnChange("MinDate");
            }
        }

        void OnTaskClicked([NotNull]DrawingElement element)
        {
            // create the presenter and objects to use.
            ScheduleListRow row = new ScheduleListRow("", element.TaskElement.Task, _model.Data.ScheduleDocs[0], _model.Data.SchedulableDaysDoc, _model.Data.SchedulableResourcesDoc, ScheduleMode.Schedule);
            ScheduleTaskEditorModel model = new ScheduleTaskEditorModel(Data.Xm8State, row, ScheduleMode.Schedule, false, true);
            ScheduleTaskEditorPresenter presenter = new ScheduleTaskEditorPresenter(model);
            // When the editor closes, the charted schedules are reloaded so edits made in it
            // appear on the chart.
            presenter.WindowClosedEvent += ScheduleTaskEditorPresenterClosedEvent;

            // fire the open action
            Action<ScheduleTaskEditorPresenter> action = ShowScheduleTaskEditor;
            if (action != null)
            {
                action(presenter);
            }
        }

        void ScheduleTaskEditorPresenterClosedEvent(ScheduleTaskEditorModel model)
        {
            SchedulesSelected(Data.ScheduleNames);
        }

        public void ChooseSchedulesClicked()
        {
            ScheduleSLManagerModel model = new ScheduleSLManagerModel(Data.Xm8State);
            ScheduleSLManagerPresenter presenter = new ScheduleSLManagerPresenter(model);
            ((Presenter<ScheduleSLManagerModel>)presenter).Initialized();
            // The manager reports its chosen names back through SchedulesSelected, which reloads
            // the chart.
            presenter.SchedulesSelected = SchedulesSelected;

            ShowChooseSchedules(presenter);

        }

        public void SetSchedule([CanBeNull]ScheduleDoc schedule)
        {
            Helper.SetSchedule(schedule);
        }


        public void LeftSideChanged(double width)
        {
            Data.LeftSideTotalWidth = width;
        }

        public void TopHeaderSizeChanged(double width)
        {
            TopHeaderTotalWidth = width;
            // Header width feeds the chart layout, so the display is recalculated on each resize.
            UpdateDisplay();
        }

        public void TopHeaderDisplayChanged(TopHeaderDisplay displayType)
        {
            Data.TopHeaderDisplayType = displayType;

            UpdateDisplay();
            // Redraws first, then recomputes the date bounds.
            UpdateMinAndMaxTimes();
        }      

        public void SchedulesSelected([NotNull]IEnumerable<string> scheduleNames)
        {
            IsBusy = true;
            // Busy stays set until the helper's completion callback runs. ScheduleSelected becomes
            // true only when the load produced at least one task, so an empty or unmatched
            // selection reads as nothing selected.
            Helper.SchedulesSelected(scheduleNames, () => 
            {
                if (Helper.Data.AllTasks != null && Helper.Data.AllTasks.Count > 0)
                {
                    ScheduleSelected = true;
                }
                else
                {
                    ScheduleSelected = false;
                }
                IsBusy = false;
            });
        }

        public void SetSchedule([NotNull]IEnumerable<string> scheduleNames)
        {
            IsBusy = true;
            // Runs the same load as SchedulesSelected, but leaves ScheduleSelected unchanged.
            Helper.SchedulesSelected(scheduleNames, () =>
            {
                IsBusy = false;
            });
        }

        protected override void UploadToLordeVex()
        {
            // Snapshots the chart's current schedules, chart type, header mode, window and
            // toggles, so the upload dialog works from the settings on screen.
            UploadToXAData data = new UploadToXAData();
            data.ScheduleNames = Helper.Data.ScheduleNames;
            data.GanttChartType = Helper.Data.GanttChartType;
            data.TopHeaderDisplay = Helper.Data.TopHeaderDisplayType;
            data.StartTime = Helper.Data.StartTime;
            data.EndTime = Helper.Data.EndTime;
            data.ShowResources = this.ShowResources;
            data.ShowSchedules = this.ShowSchedules;

            UploadToXAModel model = new UploadToXAModel(Data.Xm8State, Data.ScheduleDocs, data, Data.SchedulableResourcesDoc, Data.SchedulableDaysDoc);
            UploadToXAPresenter presenter = new UploadToXAPresenter(model);

            ShowUploadToXAView(presenter);
        }

        #region Implementation of ICleanUpPresenter

        public void CleanUp()
        {
            
        }

        #endregion
    }
}
