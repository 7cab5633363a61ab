/*
 * Holds the state for a task-information dialog: the tasks that can be chosen as predecessors, the
 * chosen ones, the phases offered for a group import, and the dialog result. The constructor
 * copies the task descriptors into a list and indexes them by display name. The predecessor
 * choices are derived from that list on first read. Assigning PhaseDoc refills GroupImportPhases
 * from the document's item names, and PredecessorsAsString turns the chosen predecessors into one
 * string through AdjustSchedule.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
	public class TaskInfoModel : IModel
	{
		#region Instance Fields
		#region Private

		private Visibility _insertAfterVisibility;

		private IList<TaskDescriptor> _taskDescriptors;
		private IDictionary<string, TaskDescriptor> _taskDescriptorMap;

		private ObservableCollection<string> _groupImportPhases;

		private ObservableCollection<string> _predecessors;

		private IList<string> _selectedPredecessors;
		private SimpleItemsDoc _phaseDoc;
		private IXm8State _xm8State;
		private string _selectedGroupPhase;
		private bool? _dialogResult;

		#endregion

		[NotNull]
		public IXm8State Xm8State
		{
			get
			{
				return _xm8State;
			}

			[NotNull]
			set
			{
				_xm8State = value;
			}
		}

		[NotNull]
		public SimpleItemsDoc PhaseDoc
		{
			get
			{
				return _phaseDoc;
			}

			[NotNull]
			set
			{
				_phaseDoc = value;
				// UpdatePhases reads _phaseDoc, so the field must be assigned before it runs.
				UpdatePhases();
			}
		}

		private void UpdatePhases()
		{
			// copies group import phases and adds them to the local list in
			// order to show in combo on screen.

			GroupImportPhases.Clear();
			// The existing collection is cleared and refilled rather than replaced, so anything
			// observing it sees the change; phases keep the document's enumeration order.
			foreach (SimpleItemDoc item in _phaseDoc)
			{
				GroupImportPhases.Add(item.ItemName);
			}
		}

		[NotNull]
		public Visibility InsertAfterVisibility
		{
			get
			{
				return _insertAfterVisibility;
			}

			[NotNull]
			set
			{
				_insertAfterVisibility = value;
			}
		}

		[CanBeNull]
		public string SelectedGroupPhase
		{
			get
			{
				return _selectedGroupPhase;
			}

			[NotNull]
			set
			{
				_selectedGroupPhase = value;
			}
		}

		[NotNull]
		public ObservableCollection<string> GroupImportPhases
		{
			get
			{
				return _groupImportPhases = _groupImportPhases ?? new ObservableCollection<string>();
			}

			[NotNull]
			set
			{
				_groupImportPhases = value;
			}
		}

		[NotNull]
		public IList<string> SelectedPredecessors
		{
			get
			{
				return _selectedPredecessors = _selectedPredecessors ?? new List<string>();
			}

			[NotNull]
			set
			{
				_selectedPredecessors = value;
			}
		}

		[NotNull]
		public IList<TaskDescriptor> TaskDescriptors
		{
			get
			{
				return _taskDescriptors;
			}

			[NotNull]
			set
			{
				_taskDescriptors = value;
			}
		}

		[NotNull]
		public ObservableCollection<string> Predecessors
		{
			get
			{
				// Built once on first read from the display names in TaskDescriptors and cached;
				// later changes to TaskDescriptors do not reach it.
				if (_predecessors == null)
				{
					_predecessors = new ObservableCollection<string>();

					foreach (TaskDescriptor taskDescriptor in TaskDescriptors)
					{
						_predecessors.Add(taskDescriptor.TaskDisplayName);
					}
				}

				return _predecessors;
			}

			[NotNull]
			set
			{
				_predecessors = value;
			}
		}

		[NotNull]
		public bool? DialogResult
		{
			get
			{
				return _dialogResult;
			}

			[NotNull]
			set
			{
				_dialogResult = value;
			}
		}

		[NotNull]
		public IDictionary<string, TaskDescriptor> TaskDescriptorMap
		{
			get
			{
				return _taskDescriptorMap = _taskDescriptorMap ?? new Dictionary<string, TaskDescriptor>();
			}
		}
		#endregion 

		#region Instance Methods
		#region Public
		public string PredecessorsAsString()
		{
			var predecessorsAsString = "";

			if (SelectedPredecessors != null && SelectedPredecessors.Count > 0)
			{
				// Returns an empty string when nothing is selected; otherwise the conversion is
				// left to AdjustSchedule.
				predecessorsAsString = AdjustSchedule.ConvertPredecessorListToString(SelectedPredecessors);
			}

			return predecessorsAsString;
		}
		#endregion
		#region Constructors

		public TaskInfoModel(
			[NotNull] IEnumerable<TaskDescriptor> taskDescriptors,
			[NotNull] IXm8State state)
		{
			Xm8State = state;
			// Copies the input into a new list, so the caller's collection is not kept; null
			// entries are copied along with the rest.
			TaskDescriptors = new List<TaskDescriptor>(taskDescriptors);

			// arrange the task descriptors
			foreach (TaskDescriptor taskDescriptor in taskDescriptors)
			{
				// Null descriptors are left out of the map, and for duplicate display names only
				// the first descriptor is kept: names A, A, B give three list entries but two map
				// entries.
				if (taskDescriptor != null && !TaskDescriptorMap.ContainsKey(taskDescriptor.TaskDisplayName))
				{
					TaskDescriptorMap.Add(taskDescriptor.TaskDisplayName, taskDescriptor);
				}
			}

			InsertAfterVisibility = Visibility.Hidden;
		}
		#endregion 
		#endregion
	}
}
