/*
 * Turns a schedule into flat grid rows for export. Assigning ScheduleDoc walks each phase and
 * every task in it, builds one ScheduleListItem per task, copies the schedule's name into
 * ScheduleName and binds the rows to the grid that DataGrid exposes. Each row holds only formatted
 * strings, so the grid shows display text rather than the task objects.
 */
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    ///   Interaction logic for ScheduleListExportView.xaml
    /// </summary>
    public partial class ScheduleListExportView
    {
        private ScheduleDoc _scheduleDoc;

        public ScheduleListExportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter does all the work, and the rows are string snapshots, so later changes to the
        /// schedule appear only after it is assigned again.
        /// </summary>
        public ScheduleDoc ScheduleDoc
        {
            [NotNull]
            get
            {
                return _scheduleDoc;
            }
            [NotNull]
            set
            {
                _scheduleDoc = value;

                List<ScheduleListItem> items = new List<ScheduleListItem>();
                SchedulePhasesDoc phasesDoc = _scheduleDoc.SchedulePhases;

                // Rows follow the phases' enumeration order: two phases of three tasks each give
                // six rows, the first three from the first phase.
                foreach (SchedulePhaseDoc phase in phasesDoc)
                {
                    foreach (ScheduleTask task in phase)
                    {
                        items.Add(new ScheduleListItem(phase, task));
                    }
                }

                ScheduleName = _scheduleDoc.Name;
                gridView.ItemsSource = items;
            }
        }

        public RadGridView DataGrid
        {
            get { return gridView; }
        }

        public string ScheduleName { get; set; }
    }

    public class ScheduleListItem
    {
        public ScheduleListItem([NotNull] SchedulePhaseDoc phaseDoc, [NotNull] ScheduleTask scheduleTask)
        {
            Phase = phaseDoc.Name;
            TaskId = scheduleTask.ID.ToString();
            TaskName = scheduleTask.Name;
            Start = (string)scheduleTask.StartDate;
            Finish = (string)scheduleTask.FinishDate;
            // A zero-length delay leaves Delay null, so its cell stays blank instead of showing a
            // zero value.
            if (scheduleTask.Delay.Ticks != 0)
            {
                Delay = scheduleTask.Delay.ToString();
            }
            // A task with 8 work hours at 50 percent complete shows as "8 Hours" and "50%".
            WorkHours = string.Format("{0} Hours", scheduleTask.WorkHours);
            PercentComplete = string.Format("{0}%", scheduleTask.PercentComplete);
            Predecessors = scheduleTask.Predecessors;
        }

        public string Phase { get; set; }
        public string TaskId { get; set; }
        public string TaskName { get; set; }
        public string Start { get; set; }
        public string Delay { get; set; }
        public string Finish { get; set; }
        public string WorkHours { get; set; }
        public string PercentComplete { get; set; }
        public string Predecessors { get; set; }
        public string Resources { get; set; }
    }

    public class ScheduleTaskEditorViewWrapper
        : WindowBase<MP.ProjMan.Presenter.ScheduleTaskEditorPresenter, MP.ProjMan.Model.ScheduleTaskEditorModel>
    {
    }
}
