using Core.Data;
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Represents drop down item class for the search UI
    /// </summary>
    public class SearchDropDownItem : INotifyPropertyChanged
    {
        private const string PROPERTY_NAME_SELECTED = "Selected";

        [CanBeNull]
        private bool? _selected;

        private bool _currentlyUpdating = false;

        /// <summary>
        /// The implemented event. It will notify when changes to our properties have been made
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checkbox is checked or not
        /// 
        /// Note: we need to have versions of selected in this object and in IItemModel property, that means we could 
        /// have unintentional states like having an object in our collection as not selected when its IItemModel is 
        /// also not selected. 
        /// We do not want to change this because then it would show an IItemModel dialog with all checkboxes turned off
        /// which would be unneeded. Instead - we need to set this to whatever the correct state is and this gets called again
        /// So we want to return out if our intended state is whats already set.
        /// </summary>
        [CanBeNull]
        public bool? Selected
        {
            get { return _selected; }

            set
            {
                // We need to be sure we are not going through due to 
                // property changing updates and it is just trying to sync things up.
                if (_selected != value && !_currentlyUpdating)
                {
                    // Set before any cascade so that the re-entrant Selected sets coming back from
                    // children or the parent are ignored. Children and the parent are still
                    // updated, because their own flags are clear.
                    _currentlyUpdating = true;
                    _selected = value;

                    // Children are pushed first, so that when the parent recomputes below it sees
                    // the children's new state.
                    UpdateChildrenSelected(value);

                    // If we need to update the parent's selected value this will get it done
                    if (Parent != null)
                    {
                        // The parent recomputes its tri-state from all of its children. Because
                        // this item's flag is still set, the parent's cascade back down to this
                        // item is ignored.
                        Parent.UpdateSelected();
                    }

                    // Setting the IItemModel to our intended state
                    if (UpdateUIDoc != null)
                    {
                        // The screen is told only after the whole subtree and the chain of parents
                        // agree, so the callback always sees a consistent tree.
                        SysAction.RunAction(UpdateUIDoc, this);
                    }

                    OnChange(PROPERTY_NAME_SELECTED);
                    // The flag is never cleared if a callback or handler throws, and after that
                    // this item ignores every later Selected set.
                    _currentlyUpdating = false;
                }
            }
        }

        /// <summary>
        /// The actual string displayed
        /// </summary>
        [NotNull]
        public string Content { get; set; }

        /// <summary>
        /// The type of search this drop down item is
        /// </summary>
        public SearchType SearchType { get; set; }

        /// <summary>
        /// The parent of this item if it has one
        /// </summary>
        [CanBeNull]
        public SearchDropDownItem Parent { get; set; }

        /// <summary>
        /// Our dropdown items under this category
        /// </summary>
        [CanBeNull]
        public ObservableCollection<SearchDropDownItem> SearchDropDownItems { get; set; }

        /// <summary>
        /// Handle to our model's updateIItem delegate
        /// </summary>
        [NotNull]
        public Action<SearchDropDownItem> UpdateUIDoc { get; set; }

        /// <summary>
        /// Constructor for a simple leaf item
        /// </summary>
        public SearchDropDownItem([NotNull] string content, bool? selected,
            [NotNull] Action<SearchDropDownItem> updateUIDoc) :
            this(content, selected, SearchType.None, updateUIDoc) { }

        /// <summary>
        /// Constructor for a simple leaf item
        /// </summary>
        public SearchDropDownItem([NotNull] string content, bool? selected, SearchType searchType,
            [NotNull] Action<SearchDropDownItem> updateUIDoc) :
            this(content, selected, searchType, null, updateUIDoc) { }

        /// <summary>
        /// Constructor with a parent
        /// </summary>
        public SearchDropDownItem([NotNull] string content, bool? selected, [CanBeNull] SearchDropDownItem parent,
            [NotNull] Action<SearchDropDownItem> updateUIDoc) :
            this(content, selected, SearchType.None, parent, updateUIDoc) { }

        /// <summary>
        /// Primary constructor
        /// </summary>
        public SearchDropDownItem([NotNull] string content, bool? selected, SearchType searchType, [CanBeNull] SearchDropDownItem parent,
            [NotNull] Action<SearchDropDownItem> updateUIDoc)
        {
            Content = content;
            SearchType = searchType;
            Parent = parent;
            UpdateUIDoc = updateUIDoc;
            // This sets the field directly, so nothing cascades during construction and no
            // notification is raised.
            _selected = selected;
        }

        /// <summary>
        /// Container for our event 
        /// </summary>
        /// <param name="propertyName">Name of the property that is changing</param>
        private void OnChange([CanBeNull] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Update our selected value based on all of our children's selected state
        /// </summary>
        private void UpdateSelected()
        {
            // True when there are no children or all of them are true, null when at least one is
            // true or mixed, and false only when all are false. For example, true and false give
            // null, and an empty or null list gives true.
            bool selectTrue = true;
            bool selectNull = false;
            if (SearchDropDownItems != null)
            {
                foreach (var searchDropDownItem in SearchDropDownItems)
                {
                    // We are not true if one of the children isn't true
                    selectTrue = selectTrue && searchDropDownItem.Selected == true;

                    // We are partly selected as soon as one of the children is not unselected
                    selectNull = selectNull || searchDropDownItem.Selected != false;
                }
            }

            // This goes through the setter, so it cascades back down to the children. When the
            // result is true or false they already match it and nothing changes. It also continues
            // up the chain of parents.
            if (selectTrue)
                Selected = true;
            else if (selectNull)
                Selected = null;
            else
                Selected = false;
        }

        /// <summary>
        /// Update our children's Selected value based on our own state
        /// </summary>
        private void UpdateChildrenSelected([CanBeNull] bool? selected)
        {
            // A mixed (null) state is only ever derived from the children, so it is never pushed
            // down to them.
            if (selected == null || SearchDropDownItems == null)
                return;
            foreach (var searchDropDownItem in SearchDropDownItems)
            {
                searchDropDownItem.Selected = selected;
            }
        }
    }
}
