/*
 * Keeps the tree of selectable filter nodes shown in one filter dropdown, and keeps its selection
 * counts, selection text and expanded state. AddItem subscribes every node in a new tree to
 * RefreshSelected, and ClearItems removes those subscriptions before emptying the roots. So any
 * selection change recounts the tree, rebuilds the comma-joined text, and raises OnRefresh for the
 * owning row. GetExpandedStates and SetExpandedStates turn expansion into a list of node UniqueIds
 * and back, so the layout can be saved and restored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Ixrerio.Busi.EstimateFilter;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class FilterTreeViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Init and props  ~~

        private string _summaryText;
        private string _selectedToString;
        private int _dropdownWidth;
        public event Action OnRefresh;

        #endregion

        #region Overrides  ~~

        public FilterTreeViewModel()
        {
            FilterDropDownItems = new ObservableCollection<Core.Sys.SelectableHierarchyItem<FilterItem>>();
        }

        #endregion

        #region Public Properties


        public ObservableCollection<Core.Sys.SelectableHierarchyItem<FilterItem>> FilterDropDownItems { get; private set; }

        /// <summary> Logic for width of the dropdown considering the summary too </summary>
        public int DropdownWidth
        {
            get { return _dropdownWidth; }
            set//set it to retain value. if set less than DopdownWidth, the value will not be set
            {
                // A smaller value is ignored, so the width can grow but never shrinks. For
                // example, setting 120 and then 90 leaves 120, and no change notification is
                // raised for the 90.
                if (value > _dropdownWidth)
                {
                    _dropdownWidth = value;
                    OnChange("DropdownWidth");
                }
            }
        }

        public string SelectedToString
        {
            // Null or empty selection text falls back to Strings.NoneString, so an empty tree or
            // one with nothing selected shows that placeholder.
            get { return !string.IsNullOrEmpty(_selectedToString) ? _selectedToString : Strings.NoneString; }
            private set { _selectedToString = value; }
        }

        public int SelectedCount { get; private set; }

        public int Count { get; private set; }

        public string SummaryText
        {
            get { return _summaryText; }
            set
            {
                _summaryText = value;
                OnChange("SummaryText");
            }
        }

        #endregion

        #region Public Methods  ~~

        /// <summary> Refresh Children</summary>
        public void RefreshSelected()
        {
            // Both counters must be zeroed here because GetSelected only increments them while it
            // walks the tree. Without this, totals would pile up across refreshes.
            SelectedCount = 0;
            Count = 0;
            SelectedToString = GetSelected(new ReadOnlyObservableCollection<Core.Sys.SelectableHierarchyItem<FilterItem>>(FilterDropDownItems));

            // OnRefresh fires only after the counts and text are rebuilt, so handlers read current
            // values.
            OnRefresh?.Invoke();
        }

        /// <summary> Gets string of concatenated selections</summary>
        private string GetSelected(ReadOnlyObservableCollection<Core.Sys.SelectableHierarchyItem<FilterItem>> items)
        {
            List<object> currentSelections = new List<object>();
            foreach (var item in items)
            {
                FilterItem content = item.Content;

                // Nodes named like the three "all" entries are left out of both Count and the
                // selection text, so only concrete entries are counted.
                bool isFilterableItem = !content.Name.Equals(RS.ALL_ROOMS) &&
                                        !content.Name.Equals(RS.ALL_CATEGORIES) &&
                                        !content.Name.Equals(RS.ALL_USERS);

                if (isFilterableItem)
                    Count++;

                // For example, an unselected "all rooms" root with two selected children and one
                // unselected child gives Count 3 and SelectedCount 2.
                if (isFilterableItem && item.Selected.GetValueOrDefault())//selected value
                {
                    currentSelections.Add(content);
                    SelectedCount++;
                }

                if (item.ChildItems.Count > 0)//selected value of children
                {
                    // The joined text of a child subtree is added as one entry. Joining again with
                    // ", " keeps the final string a flat comma-separated list of the ToString text
                    // of the selected items.
                    string selected = GetSelected(item.ChildItems);
                    if (!string.IsNullOrEmpty(selected)) currentSelections.Add(selected);
                }
            }

            return string.Join(", ", currentSelections);
        }

        public List<string> GetExpandedStates()
        {
            List<string> output = new List<string>();
            foreach (var item in FilterDropDownItems)
            {
                output.AddRange(GetExpandedStates(item));
            }
            return output;
        }

        private List<string> GetExpandedStates(Core.Sys.SelectableHierarchyItem<FilterItem> item)
        {
            List<string> result = new List<string>();

            // The walk is depth-first pre-order, so a parent's id comes before its descendants'
            // ids.
            if (item.IsExpanded) result.Add(item.Content.UniqueId);
            foreach (var hierarchyItem in item.ChildItems)
            {
                result.AddRange(GetExpandedStates(hierarchyItem));
            }

            return result;
        }

        public void SetExpandedStates(string[] expandedList)
        {
            foreach (var item in FilterDropDownItems)
            {
                SetExpandedStates(item, expandedList);
            }
        }

        private void SetExpandedStates(Core.Sys.SelectableHierarchyItem<FilterItem> item, string[] expandedList)
        {
            // Every node is assigned, so a node whose id is missing from the list is collapsed
            // rather than left as it was.
            item.IsExpanded = expandedList.Contains(item.Content.UniqueId);

            foreach (var hierarchyItem in item.ChildItems)
            {
                SetExpandedStates(hierarchyItem, expandedList);
            }
        }

        public void ClearItems()
        {
            // Handlers are detached from every node in each hierarchy before the roots are
            // dropped. Otherwise the old nodes would still call RefreshSelected on this instance.
            FilterDropDownItems.ForEach(i =>
            {
                i.ForEachItemInHierarchy(item =>
                {
                    item.OnSelectedChanged -= RefreshSelected;
                });
            });
            FilterDropDownItems.Clear();
        }

        public void AddItem(Core.Sys.SelectableHierarchyItem<FilterItem> item)
        {
            // Every descendant, not just the root, is subscribed, so a selection change at any
            // depth refreshes the counts. This must stay paired with the unsubscribe in
            // ClearItems.
            item.ForEachItemInHierarchy(i => { i.OnSelectedChanged += RefreshSelected; });
            FilterDropDownItems.Add(item);
        }

        #endregion
    }
}
