/*
 * Shows schedule tasks that have resource conflicts in a dialog and lets the user mark each one as
 * allowed. The constructor wraps every task in the model's conflict list in a ConflictAllowItem,
 * and Initialized then fills the bound collection and sets the "allow all" box. Each item writes
 * its check straight onto its ScheduleTask and calls back through ConflictCheckBoxAction, so the
 * presenter can recompute the "allow all" state. When the model's DoNotShow is on, allowed items
 * are hidden, and each refresh rebuilds the visible collection from the full list. OK closes with
 * DialogResult true only when no listed task is left unallowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows.Input;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Busi.ProjMan;

using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.ProjMan.Presenter
{
	public class ConflictAllowPresenter : PresenterDialog<ConflictAllowModel>
	{
		#region "Variables"
		/// <summary>
		/// Visible subset of _initialConflictItems; each refresh replaces it with a new instance
		/// rather than editing it in place.
		/// </summary>
		private ObservableCollection<ConflictAllowItem> _conflictedTasks;
		/// <summary>
		/// Full item list, built once in the constructor and never filtered, so hidden items are
		/// still counted here.
		/// </summary>
		private IList<ConflictAllowItem> _initialConflictItems;
		/// <summary>
		/// Set while UpdateAllowAll runs, so a nested call returns at once instead of rebuilding
		/// the list again.
		/// </summary>
		private Boolean _changingAllowAll;
		/// <summary>
		/// Written directly by UpdateAllowAll and ConflictCheckBoxChangedAction so that a
		/// recomputed state does not go through the setter and overwrite every item's check.
		/// </summary>
		private Boolean _allowAllChecked;
		private Boolean _showNonAllowedChecked;
		#endregion

		#region "Properties"
		[NotNull]
		public ICommand OnOkClicked { get; private set; }
		[NotNull]
		public ObservableCollection<ConflictAllowItem> ConflictedTaskCollection
		{
			get { return _conflictedTasks; }
			set
			{
				_conflictedTasks = value;
				OnChange("ConflictedTaskCollection");
			}
		}
		[NotNull]
		public IList<ScheduleTask> ListOfConflicts
		{
			get { return _model.ListOfConflicts; }
			set { _model.ListOfConflicts = value; }
		}

		/// <summary>
		/// Setting this checks or unchecks every visible item; each item's callback then recomputes
		/// _allowAllChecked from the visible items, and it ends equal to the value set.
		/// </summary>
		public Boolean AllowAllChecked
		{
			get
			{
				return _allowAllChecked;
			}
			set
			{
				_allowAllChecked = value;
				CheckAllTasks(_allowAllChecked);
				OnChange("AllowAllChecked");
			}
		}
		/// <summary>
		/// True writes DoNotShow onto the model and rebuilds the list, so allowed items drop out of
		/// view; false brings them back.
		/// </summary>
		public Boolean ShowNonAllowedChecked
		{
			get
			{
				return _showNonAllowedChecked;
			}
			set
			{
				_showNonAllowedChecked = value;
				DoNotShowCheckChanged(_showNonAllowedChecked);
				OnChange("ShowNonAllowedChecked");
			}
		}
		#endregion

		#region "Constructors"
		public ConflictAllowPresenter([NotNull]ConflictAllowModel model)
			: base(model)
		{
			OnOkClicked = new RelayCommand(OkClicked);
			_initialConflictItems = new List<ConflictAllowItem>();
			ConflictAllowItem conflictAllowItem;
			// Each item is subscribed to ConflictCheckBoxChangedAction, so its checkbox changes
			// reach this presenter.
			foreach (ScheduleTask task in ListOfConflicts)
			{
				conflictAllowItem = new ConflictAllowItem(task)
					{ Conflict = GetConflictString(task) };
				conflictAllowItem.ConflictCheckBoxAction +=
					(new Action(ConflictCheckBoxChangedAction));

				// Resources stays null when the resource tag has no value.
				if(task.GetResourceTag(_model.SchedulableResourceDocuments).Tag.GetValue() != null)
					conflictAllowItem.Resources = task.GetResourceTag(_model.SchedulableResourceDocuments).Tag.GetValue().ToString();

				_initialConflictItems.Add(conflictAllowItem);
			}
		}
		#endregion

		#region "Methods"
		public override void Initialized()
		{
			// The collection is built before UpdateAllowAll, and UpdateAllowAll then rebuilds it
			// once more.
			AddConflictsToPanel();
			UpdateAllowAll(true);
		}

		private void AddConflictsToPanel()
		{
			// A new collection goes through the property setter so that the binding receives the
			// new instance.
			ConflictedTaskCollection = new ObservableCollection<ConflictAllowItem>();

			foreach (ConflictAllowItem conflictAllowItem in _initialConflictItems)
			{
				// An item is hidden only when DoNotShow is on and the item is already allowed;
				// with DoNotShow off every item is shown.
				if (!(_model.SchedulableResourceDocuments.DoNotShow && conflictAllowItem.AllowConflict))
					ConflictedTaskCollection.Add(conflictAllowItem);
			}
		}
		private void RemoveConflictsFromPanel()
		{
			// Guards against a refresh before the list has first been built, for example when
			// ShowNonAllowedChecked is set before Initialized.
			if(ConflictedTaskCollection != null)
				ConflictedTaskCollection.Clear();
		}
		private void UpdateAllowAll(Boolean allCheckedIsPossible)
		{
			if (_changingAllowAll)
				return;

			Boolean allChecked;

			// False forces "allow all" off; true checks every item, hidden ones included. Example:
			// three items with one not allowed give false.
			allChecked = allCheckedIsPossible;
			if (allCheckedIsPossible)
			{
				foreach (ConflictAllowItem conflictAllowItem in _initialConflictItems)
				{
					if (!conflictAllowItem.AllowConflict)
					{
						allChecked = false;
						break;
					}
				}
			}

			try
			{
				_changingAllowAll = true;
				// The field is set rather than the property, so CheckAllTasks is not run and the
				// items keep their own checks.
				_allowAllChecked = allChecked;
				OnChange("AllowAllChecked");
				// The list is rebuilt after the assignment so that, with DoNotShow on, items
				// already allowed drop out of view.
				RefreshList();
			}
			finally
			{
				// Clears the guard even if the refresh throws, so later updates are not blocked.
				_changingAllowAll = false;
			}
		}

		private void CheckAllTasks(Boolean check)
		{
			// Only visible items change; items hidden by DoNotShow keep their current state.
			foreach (ConflictAllowItem task in ConflictedTaskCollection)
			{
				task.AllowConflict = check;
			}
		}

		private void DoNotShowCheckChanged(Boolean check)
		{
			_model.SchedulableResourceDocuments.DoNotShow = check;
			RefreshList();
		}

		/// <summary>
		/// Unlike UpdateAllowAll, this looks only at visible items. Like it, it sets the field
		/// directly, so the setter does not re-check every item.
		/// </summary>
		private void ConflictCheckBoxChangedAction()
		{
			// An empty visible list leaves this true.
			Boolean allChecked = true;
			foreach (ConflictAllowItem conflictAllowItem in ConflictedTaskCollection)
			{
				if (!conflictAllowItem.AllowConflict)
					allChecked = false;
			}
			_allowAllChecked = allChecked;
			OnChange("AllowAllChecked");
		}

		/// <summary>
		/// Builds the text from the task's three flags in a fixed order. " / " is inserted only
		/// when the vacation flag comes before the overscheduled flag; a task with none of the
		/// flags gets an empty string.
		/// </summary>
		[NotNull]
		private static String GetConflictString([NotNull] ScheduleTask task)
		{
			StringBuilder returnString = new StringBuilder();
			if (task.ResourceDoesntExist)
				returnString.Append(RS.RESOURCE_DOESNT_EXIST);
			if (task.ResourceOnVacation)
				returnString.Append(RS.RESOURCE_ON_VACATION);
			if (task.ResourceOverscheduled)
			{
				if (task.ResourceOnVacation)
					returnString.Append(" / ");
				returnString.Append(RS.RESOURCE_IS_OVERSCHEDULED);
			}
			return returnString.ToString();
		}
		private void RefreshList()
		{
			// Clear and then rebuild, so the view receives a fresh collection that reflects the
			// current DoNotShow and check states.
			RemoveConflictsFromPanel();
			AddConflictsToPanel();
		}

		/// <summary>
		/// For each task, finds the first entry in ListOfConflicts with the same ScheduleName and
		/// ID and copies the task's AllowConflict onto it. Any unallowed task marks the dialog as
		/// still having conflicts.
		/// </summary>
		private void OkClicked()
		{
			Boolean found = false;
			Boolean hasConflicts = false;
			Int32 count = ListOfConflicts.Count;
			foreach (ScheduleTask task in ListOfConflicts)
			{
				if (task.AllowConflict)
				{
					found = false;
					for (Int32 i = 0; i < count && !found; i++)
					{
						if (count > 0)
							if (ListOfConflicts[i].ScheduleName == task.ScheduleName && ListOfConflicts[i].ID == task.ID)
							{
								ListOfConflicts[i].AllowConflict = true;
								found = true;
							}
					}
				}
				else
				{
					found = false;
					for (Int32 i = 0; i < count && !found; i++)
					{
						if (count > 0)
							if (ListOfConflicts[i].ScheduleName == task.ScheduleName && ListOfConflicts[i].ID == task.ID)
							{
								ListOfConflicts[i].AllowConflict = false;
								found = true;
							}
					}
					hasConflicts = true;
				}
			}
			// An empty list or a list of all-allowed tasks gives true. The window closes in both
			// cases.
			DialogResult = !hasConflicts;
			CloseWindow();
		}
		#endregion
	}
	/// <summary>
	/// Row wrapper around one ScheduleTask. AllowConflict reads and writes the task itself, so the
	/// presenter's OkClicked sees the user's checks without any copying back.
	/// </summary>
	public class ConflictAllowItem : INotifyPropertyChanged
	{
		#region "Variables"
		private String _conflict;
		private String _resources;
		/// <summary>
		/// Single callback slot, set by the presenter; it runs before this item raises its own
		/// change notification.
		/// </summary>
		public Action ConflictCheckBoxAction;
		#endregion

		#region "Properties"
		[NotNull]
		public ScheduleTask Task { get; private set; }
		public Boolean AllowConflict
		{
			[NotNull]
			get { return Task.AllowConflict; }
			[NotNull]
			set
			{
				// The task is updated first, so the callback sees the new value when it scans the
				// items.
				Task.AllowConflict = value;
				// Using the Action since this object will only
				// have one controller
				if(ConflictCheckBoxAction != null)
					ConflictCheckBoxAction();
				OnChange("AllowConflict");
			}
		}
		[NotNull]
		public String Conflict
		{
			get { return _conflict; }
			set
			{
				_conflict = value;
				OnChange("Conflict");
			}
		}
		[NotNull]
		public String PhaseName
		{
			[NotNull]
			get { return Task.PhaseName; }
		}
		[NotNull]
		public String TaskName
		{
			[NotNull]
			get { return Task.Name; }
		}
		[NotNull]
		public String WorkHours
		{
			[NotNull]
			get { return String.Format("{0} hours", Task.WorkHours); }
		}
		[NotNull]
		public String StartDate
		{
			[NotNull]
			get { return Task.StartDate.ToString(); }
		}
		[NotNull]
		public String FinishDate
		{
			[NotNull]
			get { return Task.FinishDate.ToString(); }
		}
		[NotNull]
		public String Resources
		{
			[NotNull]
			get { return _resources; }
			[NotNull]
			set { _resources = value; }
		}
		#endregion

		#region "Events"
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region "Constructors"
		public ConflictAllowItem([NotNull]ScheduleTask task)
		{
			Task = task;
		}
		#endregion

		#region "Methods"
		public void OnChange([NotNull] String propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
