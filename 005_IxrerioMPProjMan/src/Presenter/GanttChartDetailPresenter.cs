/*
 * Detail-type Gantt chart presenter: the base class builds a GanttChartDetailHelper, and this
 * constructor wires the helper's click callbacks to it. Clicking a phase button toggles the
 * phase's expansion and redraws the chart. Clicking a task opens a schedule task editor through
 * the view's ShowScheduleTaskEditor delegate. When that editor closes, resources are reloaded,
 * ScheduleUpdated is raised and the chart is redrawn. SetSchedule loads a schedule through the
 * helper and keeps IsBusy true until the helper's completion callback runs.
 */
using System;

using Ixrerio.Data;
using Ixrerio.Busi.ProjMan;
using Ixrerio.MP.ProjMan.Model;

using Core.Sys;

namespace Ixrerio.MP.ProjMan.Presenter
{
	public class GanttChartDetailPresenter : GanttChartPresenter
	{
		#region "Properties"
		public String CurrentScheduleName { get; set; }
		#endregion

		#region "Events"
		public Action<ScheduleDoc> ScheduleUpdated;
		#endregion

		#region "Constructors"
		public GanttChartDetailPresenter([NotNull] GanttChartModel model) : base(model, GanttChartType.Detail)
		{
			Helper.OnPhaseButtonClicked = OnPhaseButtonClicked;
			Helper.OnTaskClicked = OnTaskClicked;
		}
		#endregion

		#region "Methods"
		public override void Initialized()
		{
		}

		private void OnTaskClicked([NotNull] DrawingElement element)
		{
			// The row is always built against the first schedule doc, so at least one schedule
			// must be loaded.
			ScheduleListRow scheduleRow = new ScheduleListRow(element.TaskElement.ParentPhase.Name, 
				element.TaskElement.Task, _model.Data.ScheduleDocs[0], _model.Data.SchedulableDaysDoc, _model.Data.SchedulableResourcesDoc,
				ScheduleMode.Schedule);
			ScheduleTaskEditorModel editorModel = new ScheduleTaskEditorModel(Data.Xm8State, scheduleRow, ScheduleMode.Schedule, false, true);
			ScheduleTaskEditorPresenter editorPresenter = new ScheduleTaskEditorPresenter(editorModel);

			editorPresenter.WindowClosedEvent += ScheduleTaskEditorPresenterClosedEvent;
			
			// Read into a local before the null check, so the delegate being checked is the one
			// called.
			Action<ScheduleTaskEditorPresenter> showEditor = ShowScheduleTaskEditor;
			if (showEditor != null)
				showEditor(editorPresenter);
		}

		private void ScheduleTaskEditorPresenterClosedEvent(ScheduleTaskEditorModel model)
		{
			// Resources are reloaded only when something listens for the update; the chart is
			// redrawn in either case.
			if (ScheduleUpdated != null)
			{
				Helper.InitializeResources();
				ScheduleUpdated(model.ScheduleDoc);
			}
			UpdateDisplay();
		}

		private void OnPhaseButtonClicked([NotNull] DrawingElement element)
		{
			element.PhaseElement.IsExpanded = !element.PhaseElement.IsExpanded;
			UpdateDisplay();
		}

		public void SetSchedule([NotNull] String scheduleName)
		{
			CurrentScheduleName = scheduleName;
			IsBusy = true;
			// The callback runs when the helper has loaded the schedule. ScheduleSelected is true
			// only when the schedule has at least one task, and IsBusy is cleared afterwards.
			Helper.SetSchedule(scheduleName, ()=>
			{
				if (Helper.Data.AllTasks != null && Helper.Data.AllTasks.Count > 0)
					ScheduleSelected = true;
				else
					ScheduleSelected = false;

				IsBusy = false;
			});
		}

		public void TopHeaderDisplayChanged(TopHeaderDisplay displayType)
		{
			Data.TopHeaderDisplayType = displayType;
			UpdateDisplay();
		}

		public void LeftSideChanged(Double width)
		{
			// Writes to Data without a redraw; the base class relays Data's LeftSideTotalWidth
			// change to the view.
			Data.LeftSideTotalWidth = width;
		}

		public void TopHeaderSizeChanged(Double width)
		{
			// Goes through the base property so the change is also raised from this presenter
			// before the redraw.
			TopHeaderTotalWidth = width;
			UpdateDisplay();
		}
		#endregion
	}
}
