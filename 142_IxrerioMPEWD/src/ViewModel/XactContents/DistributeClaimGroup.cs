using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    ///   Represents a claim group and stores disposition, selected items, eligable items and subgroups.
    /// </summary>
    public class DistributeClaimGroup : NotifyPropertyChanged
    {
        readonly IEnumerable<DistributeClaimItem> _selectedItems;
        readonly ObservableCollection<DistributeClaimItem> _selectableItems;
        bool? _selected;

        public DistributeClaimGroup(GroupingDoc doc, string desc, IEnumerable<DistributeClaimItem> selectedItems, ObservableCollection<DistributeClaimItem> selectableItems)
        {
            Doc = doc;
            Description = desc;
            Selected = false;
            _selectedItems = selectedItems;
            _selectableItems = selectableItems;
            // The handler keeps this group alive as long as the selectable collection, so CleanUp
            // must be called when the group is dropped.
            _selectableItems.CollectionChanged += SelectableItemsOnCollectionChanged;
            Items = new HashSet<DistributeClaimItem>();
            SubGroups = new List<DistributeClaimGroup>();
        }

        /// <summary>
        ///   Handles the selectable items collection changing. This assume all items are from the same claim and a subsequent item add/remove will change the count.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="notifyCollectionChangedEventArgs"></param>
        void SelectableItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // ItemCount is computed, not stored, so any change to the selectable set must raise it
            // by hand.
            OnChange(() => ItemCount);
        }

        /// <summary>
        ///   The group represented by this instanes (aka the right side of the distribute dialog)
        /// </summary>
        public GroupingDoc Doc { get; set; }

        /// <summary>
        ///   Sub groups of this group (Not DX side this is to represnt the grouping heiarchy in the DX)
        /// </summary>
        public List<DistributeClaimGroup> SubGroups { get; set; }

        /// <summary>
        ///   The claim description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///   Number of elibable items.
        /// </summary>
        public int ItemCount => Items.Count(i => _selectableItems.Contains(i));

        /// <summary>
        ///   If all items are selecte we will set our selected value to true however it is a read only prop.
        /// </summary>
        public bool AllItemsSelected
        {
            // Reading this getter also updates Selected as a side effect, so the checkbox state is
            // only refreshed when the binding reads it.
            get
            {
                // Despite its name this is true when every item is selected; an empty group is
                // never fully selected.
                var unselected = Items.Any() && Items.All(i => _selectedItems.Contains(i));
                if (unselected)
                {
                    Selected = true;
                    return unselected;
                }
                // Some but not all items are selected, so the group shows the partial state.
                if (Items.Any(i => _selectedItems.Contains(i)))
                {
                    Selected = null; //the CheckBox -> IsThreeState encodes the indeterminate/partially selected state by setting this to null
                    return unselected;
                }
                Selected = false;
                return unselected;
            }
        }

        /// <summary>
        ///   When the user clicks the parent bind this prop back to iteself and set all items to true.
        /// </summary>
        public bool? Selected
        {
            get { return _selected; }
            set
            {
                // Null is a valid value meaning partially selected, so the comparison treats it as
                // distinct from false.
                if (_selected != value)
                {
                    _selected = value;
                    OnChange(() => Selected);
                }
            }
        }

        /// <summary>
        ///   HashSet of Eligable Items.
        /// </summary>
        public HashSet<DistributeClaimItem> Items { get; }

        /// <summary>
        ///   Clean up event bindings for garbage collection.
        /// </summary>
        public void CleanUp()
        {
            _selectableItems.CollectionChanged -= SelectableItemsOnCollectionChanged;
        }
    }
}
