/*
 * Keeps AvailableItems as the items of AllItems that are not in SelectedItems, recomputing it
 * whenever either of those two properties is assigned.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// PickListModel
    /// </summary>
    public class PickListModel : IModel
    {
        #region Constructors

        public PickListModel()
        {
            AvailableItems = new ObservableCollection<object>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SelectedItems.
        /// </summary>
        public IList SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;
                ChangeUnselectedList();
            }
        }
        private IList _selectedItems;

        /// <summary>
        /// Gets or sets the AllItems.
        /// </summary>
        public IEnumerable AllItems {
            get { return _allItems; }
            set
            {
                _allItems = value;
                ChangeUnselectedList();
            }
        }
        private IEnumerable _allItems;

        /// <summary>
        /// Gets or sets the AvailableItems.
        /// </summary>
        public IList AvailableItems { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Refills the existing AvailableItems list in place rather than replacing it, keeping
        /// AllItems order and duplicates; e.g. AllItems {a, b, c} with SelectedItems {b} gives {a,
        /// c}. Until both inputs are non-null it leaves the list untouched, and later edits inside
        /// SelectedItems do not trigger it.
        /// </summary>
        private void ChangeUnselectedList()
        {
            var unselectedList = AvailableItems;
            if (SelectedItems == null || AllItems == null) return;
            unselectedList.Clear();
            foreach (var item in AllItems)
                if (!SelectedItems.Contains(item))
                    unselectedList.Add(item);
        }

        #endregion
    }
}
