/*
 * Drives a smart list of schedule tasks with a filter combo that offers user, global and milestone
 * views. The constructor hides the open and view buttons and the cut, copy, paste and duplicate
 * options. It sets up a fixed-width Task column and a fill-width Type column, makes the first
 * filter current and loads rows through RefreshData. A filter choice is mapped to a TaskListType
 * and reported through SmartListFilterTypeChanged, and rows can be reloaded later with
 * RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Model
{
	public class ScheduleTaskSLModel : SmartListModel
	{
		#region Constants
		#region Internal
		internal const int SCHEDULE_TASK_COL_WIDTH = 175;
		internal const int SCHEDULE_TYPE_COL_WIDTH = 150;
		#endregion
		#endregion

		#region Instance Properties & Fields
		#region Public
        /// <summary>
        /// FilterComboBoxSelectionChanged invokes this directly, so it must be assigned before the
        /// filter selection can change.
        /// </summary>
        public Action<TaskListType> SmartListFilterTypeChanged;
		#endregion
		#region Private
		private List<ScheduleTask> _selectedTasks;
		#endregion

		public List<ScheduleTask> SelectedScheduleTasks
		{
			[NotNull]
			get
			{
				// Creates and stores an empty list on first read, so the getter never returns
				// null.
				return (_selectedTasks == null) ? _selectedTasks = new List<ScheduleTask>() : _selectedTasks;
			}

			[NotNull]
			set
			{
				_selectedTasks = value;
			}
		}

		public ScheduleTask SelectedScheduleTask
		{
			[CanBeNull]
			get
			{
				var selectedRow = CurrentItem as ScheduleTaskRow;

				// With no current task row, this returns a newly constructed ScheduleTask rather
				// than null.
				return selectedRow != null ? selectedRow.ScheduleTask : new ScheduleTask();
			}

			[CanBeNull]
			set
			{
				if (value != null)
				{
					// find the ScheduleTaskRow containing this ScheduleTask
					foreach (ScheduleTaskRow row in ListData)
					{
						// Rows are matched on Name alone and the first match wins; if none
						// matches, the current item stays as it was.
						if (row.Task == value.Name)
						{
							CurrentItem = row;
							break;
						}
					}
				}
			}
		}

		#endregion


        #region Instance Methods
        #region Private
        #region Initializers

        private void InitializeButtons()
        {
	        var buttonsToRemove = new List<ButtonController>
	                              {
	                              	OpenButton,
	                              	ViewButton
	                              };

	        RemoveButtons(buttonsToRemove);
        }

		private void InitializeOptions()
		{
			var optionsToRemove = new List<ContextMenuController>
			                      {
				                      CutMni,
				                      CopyMni,
				                      PasteMni,
				                      DuplicateMni
			                      };

			RemoveOptions(optionsToRemove);
		}

		[NotNull]
		private static List<SmartListColumn> InitializeColumns()
		{
			return new List<SmartListColumn>
			       {
				       new SmartListColumn("Task", RS.GLOBAL_TASK, typeof(string), false, false, true, true, true, true)
				       {
					       // The Task column keeps the fixed width SCHEDULE_TASK_COL_WIDTH, while
					       // the Type column auto-sizes and uses SCHEDULE_TYPE_COL_WIDTH as a fill
					       // proportion rather than as a width.
					       AutoWidth = false, 
						   Width = SCHEDULE_TASK_COL_WIDTH,
				       },
				       new SmartListColumn("Type", RS.GLOBAL_TYPE, typeof(string), false, false, true, true, true, true)
				       {
					       AutoWidth = true, 
						   FillWidthProportion = SCHEDULE_TYPE_COL_WIDTH,
				       }
			       };
		}

		[NotNull]
		private static List<ViewFilter> InitializeTaskTypeFilters()
		{
			// user tasks filter
			var taskFilter = new ViewFilter {CaseSensitive = true, DisplayName = RS.PROJMAN_UI_USER_TASKS, Operator = ViewFilterOperator.None,};

			// global tasks filter
			var globalTaskFilter = new ViewFilter {CaseSensitive = true, DisplayName = RS.PROJMAN_UI_GLOBAL_TASKS, Operator = ViewFilterOperator.None,};

			// milestone tasks filter
			var allTaskFilter = new ViewFilter {CaseSensitive = true, DisplayName = RS.PROJMAN_UI_MILESTONES, Operator = ViewFilterOperator.None,};

			// Order matters: index 0, the user tasks filter, is the one the constructor makes
			// current.
			return new List<ViewFilter> {taskFilter, globalTaskFilter, allTaskFilter, };
		}

		[NotNull]
		private static IList<ScheduleTaskRow> InitializeRows([NotNull] IEnumerable<ScheduleTask> scheduleTasks)
		{
			var tempScheduleTaskRows = new List<ScheduleTaskRow>();

			foreach (ScheduleTask scheduleTask in scheduleTasks)
			{
				var scheduleTaskRow = new ScheduleTaskRow(scheduleTask);

				tempScheduleTaskRows.Add(scheduleTaskRow);
			}

			return tempScheduleTaskRows;
		}

		public void AddScheduleTaskToList([NotNull] ScheduleTask scheduleTask)
		{
			ListData.Add(new ScheduleTaskRow(scheduleTask));
			// Rebuilds ListData as a new collection sorted by the Task column value, so the added
			// row lands in name order; the collection object itself is replaced, not reordered.
			ListData = new BatchObservableCollection<SmartListRow>(ListData.OrderBy(x => x.GetColVal("Task")));
		}

		public void RemoveScheduleTaskFromList([NotNull] ScheduleTask scheduleTask)
		{
			// A row must match both the Name and the Type of the task; only the first such row is
			// removed, and nothing happens when none matches.
			var currentRow = ListData.FirstOrDefault(item => item != null && item.GetColVal("Task").ToString() == scheduleTask.Name && item.GetColVal("Type").ToString() == scheduleTask.Type);
			var currentScheduleTaskRow = currentRow as ScheduleTaskRow;
			if(currentScheduleTaskRow != null)
				ListData.Remove(currentScheduleTaskRow);
		}

		#endregion
		#endregion
		#region Protected

		public override void FilterComboBoxSelectionChanged([NotNull] String addedStr, [NotNull] String removedStr)
		{
			TaskListType taskType;
			if (addedStr == RS.PROJMAN_UI_GLOBAL_TASKS)
			{
				taskType = TaskListType.Global;
			}
			else if (addedStr == RS.PROJMAN_UI_MILESTONES)
			{
				taskType = TaskListType.Milestone;
			}
			else
			{
				taskType = TaskListType.User;
			}

			// Any label other than the global or milestone text, including the user tasks label,
			// maps to TaskListType.User; removedStr is not used.
			SmartListFilterTypeChanged(taskType);
		}


		protected virtual void UpdateUserTask(string taskName, string taskType, ref UserScheduleTasks userScheduleTasks)
		{
			ScheduleMisc.UpdateUserTasks(taskName, taskType, ref userScheduleTasks);
		}
		#endregion
		#region Internal

		internal void RefreshData([NotNull] IEnumerable<ScheduleTask> data)
		{
			// Each call builds a fresh row per task, in enumeration order, and hands the whole set
			// to RefreshList.
			RefreshList(InitializeRows(data));
		}
		
		#endregion
		#region Constructors

		public ScheduleTaskSLModel([NotNull] IEnumerable<ScheduleTask> scheduleTasks, [NotNull] IList<ScheduleTask> selectedTasks)
		{
			// specify items to display
			ShowButtonsPanel = true;
			ShowGroupPanel = false;
			ShowSearchPanel = true;
			ShowComboBox = true;

			InitializeButtons();
			InitializeOptions();

			// columns
			ColumnsList = InitializeColumns();

			Flags = SLFlags.ColumnsCanBeResized;

			// filters
			FilteredViews = InitializeTaskTypeFilters();
			CurrentViewFilter = FilteredViews[0];

			RefreshData(scheduleTasks);
		}
		#endregion 
		#endregion
	}
}
