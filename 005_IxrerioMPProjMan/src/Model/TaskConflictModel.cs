/*
 * Carries the data for a task-conflict view: the phases in conflict, the conflict rows, the
 * schedule document, the schedulable days and resources documents, and whether resources are
 * shown. ConflictPhases and TaskConflicts create empty collections on first read, so they never
 * return null, while the three documents are returned exactly as set. Instructions is rebuilt on
 * every read from ShowResources.
 */
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Model
{
	public class TaskConflictModel : IModel
	{
		#region Instance Properties & Fields
		#region Private

		private SchedulePhasesDoc _conflictPhases;
		private bool _showResources;
		private ObservableCollection<ScheduleListRow> _taskConflicts;
		private ScheduleDoc _scheduleDoc;
		private SchedulableDaysDoc _schedulableDaysDoc;
		private SchedulableResourcesDoc _schedulableResourcesDoc;

		#endregion

		[NotNull]
		public SchedulePhasesDoc ConflictPhases
		{
			get
			{
				// The ?? assignment stores the new empty document, so later reads return that same
				// instance.
				return _conflictPhases = _conflictPhases ?? new SchedulePhasesDoc();
			}

			[NotNull]
			set
			{
				_conflictPhases = value;
			}
		}

		public bool ShowResources
		{
			get
			{
				return _showResources;
			}

			set
			{
				_showResources = value;
			}
		}

		[NotNull]
		public string Instructions
		{
			get
			{
				// With ShowResources off, the resource-specific text is replaced by an empty
				// string before it goes into the instruction template.
				string optionalParamString = ShowResources ? RS.CONFLICT_INSTRUCTIONS_RESOURCE : "";
				string instructions = RS.CONFLICT_INSTRUCTIONS(optionalParamString);

				return instructions;
			}
		}

		[NotNull]
		public ObservableCollection<ScheduleListRow> TaskConflicts
		{
			get
			{
				return _taskConflicts = _taskConflicts ?? new ObservableCollection<ScheduleListRow>();
			}
			
			[NotNull]
			set
			{
				_taskConflicts = value;
			}
		}

		[NotNull]
		public ScheduleDoc ScheduleDoc
		{
			get
			{
				// Returns whatever the constructor or setter supplied; no default is created.
				return _scheduleDoc;
			}

			[NotNull]
			set
			{
				_scheduleDoc = value;
			}
		}

		[NotNull]
		public SchedulableDaysDoc SchedulableDaysDoc{
			get
			{
				return _schedulableDaysDoc;
			}
			[NotNull] 
				set
			{
				_schedulableDaysDoc = value;
			}
		}

		[NotNull]
		public SchedulableResourcesDoc SchedulableResourcesDoc
		{
			get
			{
				return _schedulableResourcesDoc;
			}

			[NotNull]
			set
			{
				_schedulableResourcesDoc = value;
			}
		}

		#endregion
		#region Instance Methods
		#region Constructors & Destructor

		public TaskConflictModel([NotNull] SchedulePhasesDoc conflictPhases, bool showResources, [NotNull] ScheduleDoc scheduleDoc, 
			[NotNull] SchedulableDaysDoc schedulableDaysDoc, [NotNull] SchedulableResourcesDoc schedulableResourcesDoc)
		{
			ConflictPhases = conflictPhases;
			ShowResources = showResources;
			ScheduleDoc = scheduleDoc;
			SchedulableDaysDoc = schedulableDaysDoc;
			SchedulableResourcesDoc = schedulableResourcesDoc;
		}

		#endregion 
		#endregion
	}
}
