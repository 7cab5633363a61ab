/*
 * Moves items between an available list and a selected list shown side by side, with
 * SelectedItemsOnRight deciding which side each list and label appears on. The view reports its
 * current selections through ListSelectionsChanged, which stores them and enables the Add and
 * Remove commands. The commands then move items between the model's AvailableItems and
 * SelectedItems and call RefreshLists to notify the view and update the Add-all and Remove-all
 * commands. ListSelectionsChanged must run before Add or Remove can execute, since both read the
 * stored selections.
 */
using System.Collections;
using System.Linq;
using Core.MP.Model;

namespace Core.MP.Presenter
{
	public class PickListPresenter : Core.Sys.Presenter<PickListModel>
	{
		private IList _leftListSelections;
		private IList _rightListSelections;

		private string _availLabel;
		private string _selectedLabel;

		private bool _selectedItemsOnRight;

		public PickListPresenter()
			: this(new PickListModel())
		{
		}

		public PickListPresenter(PickListModel m)
			: base(m)
		{
			AddAllCommand = new Core.Sys.RelayCommand(AddAllItems);
			AddCommand = new Core.Sys.RelayCommand(AddItem);
			RemoveAllCommand = new Core.Sys.RelayCommand(RemoveAllItems);
			RemoveCommand = new Core.Sys.RelayCommand(RemoveItem);

			// Add and Remove start disabled and are enabled only by ListSelectionsChanged; the
			// all-item commands are updated only in RefreshLists.
			AddCommand.IsEnabled = RemoveCommand.IsEnabled = false;
		}

		public override void Initialized()
		{
		}

		public Core.Sys.RelayCommand AddCommand { get; private set; }
		public Core.Sys.RelayCommand AddAllCommand { get; private set; }
		public Core.Sys.RelayCommand RemoveCommand { get; private set; }
		public Core.Sys.RelayCommand RemoveAllCommand { get; private set; }

		public IList SelectedItems
		{
			get { return _model.SelectedItems; }
			set
			{
				_model.SelectedItems = value;
                RefreshLists();
			}
		}

		public System.Collections.IEnumerable AllItems
		{
			get { return _model.AllItems; }
			set
			{
				_model.AllItems = value;
                RefreshLists();
			}
		}

		public IList AvailableItems { get { return _model.AvailableItems; } }

		public string AvailableLabel
		{
			get { return _availLabel; }
			set
			{
				_availLabel = value;
				OnLabelChanged();
			}
		}

		public string SelectedLabel
        {
            get { return _selectedLabel; }
            set
            {
                _selectedLabel = value;
                OnLabelChanged();
            }
		}

		/// <summary>
		/// Decides here what will be on the left side of the pick list
		/// </summary>
		public IEnumerable LeftListItems { get { return _selectedItemsOnRight ? AvailableItems : SelectedItems; } }

        public IEnumerable RightListItems { get { return _selectedItemsOnRight ? SelectedItems : AvailableItems; } }

		public string LeftListLabel { get { return _selectedItemsOnRight ? AvailableLabel : SelectedLabel; } }

        public string RightListLabel { get { return _selectedItemsOnRight ? SelectedLabel : AvailableLabel; } }

		public bool SelectedItemsOnRight
		{
			get { return _selectedItemsOnRight; }
			set
			{
				// Setting the same value raises nothing; a change swaps both lists and both
				// labels, so all four are announced again.
				if (value != _selectedItemsOnRight)
				{
					_selectedItemsOnRight = value;
					OnChange("LeftListItems");
					OnChange("RightListItems");
					OnChange("LeftListLabel");
					OnChange("RightListLabel");
				}
			}
		}

		public bool ShowLabels
		{
			get { return !string.IsNullOrEmpty(AvailableLabel) || !string.IsNullOrEmpty(SelectedLabel); }
		}

		public void ListSelectionsChanged(IList leftListSelection, IList rightListSelection)
		{
			_leftListSelections = leftListSelection;
			_rightListSelections = rightListSelection;
            // Remove follows the selection in the list holding selected items, and Add follows the
            // selection in the available list. For example, with selected items on the right,
            // picking two items on the left enables Add.
            if
                (SelectedItemsOnRight)
            {
                RemoveCommand.IsEnabled = rightListSelection.Count > 0;
                AddCommand.IsEnabled = leftListSelection.Count > 0;
            }
            else
            {
                RemoveCommand.IsEnabled = leftListSelection.Count > 0;
                AddCommand.IsEnabled = rightListSelection.Count > 0;
            }
		}

		public void ListDoubleClick(bool isRightList)
		{
			// Double-clicking the list that holds selected items removes its selection, and
			// double-clicking the other list adds; each runs only if its command is enabled.
			if (SelectedItemsOnRight == isRightList)
			{
				if (RemoveCommand.CanExecute(null))
				{
					RemoveCommand.Execute(null);
				}
			}
			else
			{
				if (AddCommand.CanExecute(null))
				{
					AddCommand.Execute(null);
				}
			}
		}

		private void OnLabelChanged()
		{
			OnChange("RightListLabel");
			OnChange("LeftListLabel");
			OnChange("ShowLabels");
		}

		private void AddItem()
		{
			var selected = SelectedItemsOnRight ? _leftListSelections : _rightListSelections;
			// The selection is copied with ToList first so the loop does not enumerate a list that
			// the moves themselves may change.
			var items = selected.Cast<object>().ToList();
			foreach (var item in items)
			{
				AvailableItems.Remove(item);
				SelectedItems.Add(item);
			}

			RefreshLists();
		}

		private void AddAllItems()
		{
			// Items are added inside the loop and AvailableItems is cleared only afterwards, since
			// clearing it while enumerating would break the enumeration; RemoveAllItems follows
			// the same order.
			foreach (var item in AvailableItems)
			{
				SelectedItems.Add(item);
			}
			AvailableItems.Clear();

			RefreshLists();
		}

		private void RemoveItem()
		{
			var selected = SelectedItemsOnRight ? _rightListSelections : _leftListSelections;
			var items = selected.Cast<object>().ToList();
			foreach (var item in items)
			{
				AvailableItems.Add(item);
				SelectedItems.Remove(item);
			}

			RefreshLists();
		}

		private void RemoveAllItems()
		{
			foreach (var item in SelectedItems)
			{
				AvailableItems.Add(item);
			}
			SelectedItems.Clear();

			RefreshLists();
		}

		private void RefreshLists()
        {
            OnChange("LeftListItems");
            OnChange("RightListItems");

            // Add all is enabled whenever anything is available, and Remove all whenever anything
            // is selected.
            AddAllCommand.IsEnabled = AvailableItems.Count > 0;
            RemoveAllCommand.IsEnabled = SelectedItems != null && SelectedItems.Count > 0;
		}
	}
}
