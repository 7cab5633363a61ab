/*
 * Models one row of the quality review filter: a choice of sub type (category, room, user or none)
 * and a FilterTreeViewModel holding that type's nodes from the shared EstimateFilter. Choosing a
 * type reloads the tree from the estimate filter. A selection change in the tree flows back
 * through OnFilterRefresh into the estimate filter and then reloads the row's result text. The
 * owning view model hears of changes through OnRowCategoryChanged and OnRowFilterChanged, and it
 * supplies GetAllUsedFilterTypes so each row can hide types already taken by other rows. Baseline
 * totals and counts are summed recursively over the row's tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Ixrerio.Busi.EstimateFilter;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QRFilterItemViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public event Action<QRFilterItemViewModel, bool> OnRowCategoryChanged;
        public event Action<QRFilterItemViewModel> OnRowFilterChanged;
        /// <summary>
        /// Set while OnFilterRefresh runs, so a refresh raised from inside it does not re-enter.
        /// </summary>
        private bool _refreshing;

        private readonly EstimateFilter _estFilter;

        public ObservableCollection<EstFilterSubType> QRFilterTypes { get; set; }
        public Func<List<EstFilterSubType>> GetAllUsedFilterTypes { get; set; }

        /// <summary>
        /// Both values come from the counts of the last RefreshSelected. For example, 2 of 5
        /// concrete nodes selected reads "2 / 5".
        /// </summary>
        public bool HasSelectedItems => FilterViewModel.SelectedCount > 0;
        public string TotalSelected => FilterViewModel.SelectedCount + " / " + FilterViewModel.Count;

        /// <summary>
        /// With no provider assigned, an empty list is used, so no type is treated as taken.
        /// </summary>
        public List<EstFilterSubType> AllUsedFilterTypes => GetAllUsedFilterTypes?.Invoke() ?? new List<EstFilterSubType>();

        public bool IsFilterTypeSelected => SelectedFilterType != EstFilterSubType.None;

        EstFilterSubType _selectedFilterType;
        public EstFilterSubType SelectedFilterType
        {
            get { return _selectedFilterType; }
            set
            {
                if (_selectedFilterType != value)
                {
                    // The public setter does the quiet update and then tells the owner, which may
                    // add or remove rows. QuietlySetFilterType alone skips that event.
                    QuietlySetFilterType(value);
                    OnRowCategoryChanged?.Invoke(this, IsFilterTypeSelected);
                }
            }
        }

        public string SelectedFilterTypeFormatted
        {
            get
            {
                switch (_selectedFilterType)
                {
                    case EstFilterSubType.Category:
                        return RS.CATEGORIES;
                    case EstFilterSubType.Room:
                        return RS.ROOMS;
                    case EstFilterSubType.User:
                        return RS.USERS;
                    default:
                        return Jalterel.Core.ResourceStrings.Data.RS.NONE;
                }
            }

            //setter will match what we should use for the enum, since its all the enum will set.
            set
            {
                // Maps the display string back to the enum by direct field assignment. No tree
                // reload or change notification happens, and a string that matches none of the
                // four leaves the type unchanged.
                if (value == Jalterel.Core.ResourceStrings.Data.RS.NONE) _selectedFilterType = EstFilterSubType.None;
                if (value == RS.CATEGORIES) _selectedFilterType = EstFilterSubType.Category;
                if (value == RS.ROOMS) _selectedFilterType = EstFilterSubType.Room;
                if (value == RS.USERS) _selectedFilterType = EstFilterSubType.User;
            }
        }

        public void QuietlySetFilterType(EstFilterSubType type)
        {
            if (_selectedFilterType != type) //check for change
            {
                _selectedFilterType = type; // set the value
                // The tree is reloaded for the new type before recounting, so RefreshSelected
                // counts the new nodes rather than the old ones.
                ReLoadFilter(); // update results of filter
                FilterViewModel.RefreshSelected();

                OnChange("SelectedFilterType"); // update raw value
                OnChange("IsFilterTypeSelected"); // update bool value
            }
        }

        /// <summary>
        /// True only until the first ReLoadFilter call, which is the only call that asks the
        /// estimate filter to reset root node selection.
        /// </summary>
        private bool _resetRootNodeSelection = true;

        public FilterTreeViewModel FilterViewModel { get; set; }

        string _resultsString;

        public string ResultsString
        {
            get { return _resultsString; }
            set
            {
                if (_resultsString != value)
                {
                    _resultsString = value;
                    // The owner is notified before the summary text changes.
                    OnRowFilterChanged?.Invoke(this);

                    //update summary text
                    var count = _resultsString.Equals(Strings.NoneString) ?
                        0 : _resultsString.Split(',').Count();
                    // The count is the number of comma-separated pieces. For example, "Kitchen,
                    // Bath, Garage" gives "3 Items Selected", and the none placeholder gives 0.
                    FilterViewModel.SummaryText = count + " Items Selected";

                    OnChange("ResultsString");
                }
            }
        }

        public QRFilterItemViewModel(EstimateFilter estfilter)
        {
            _estFilter = estfilter;

            QRFilterTypes = new ObservableCollection<EstFilterSubType>();
            FilterViewModel = new FilterTreeViewModel();
            // This subscription is removed in CleanUpMemory.
            FilterViewModel.OnRefresh += OnFilterRefresh;

            ReloadFilterTypeData();
        }

        public override void CleanUpMemory()
        {
            FilterViewModel.OnRefresh -= OnFilterRefresh;
            base.CleanUpMemory();
        }

        private void OnFilterRefresh()
        {
            if (!_refreshing)
            {
                _refreshing = true;
                var filterItems = FilterViewModel.FilterDropDownItems;
                // A single root has its selections set directly. With several roots, the current
                // selections for every root's type are cleared first, and only then is each root
                // applied, so a later clear cannot wipe an earlier reset.
                if (filterItems.Count == 1)
                {
                    _estFilter.SetCurrentFilterSelections(filterItems[0]);
                }
                else
                {
                    foreach (var item in filterItems)
                    {
                        _estFilter.ClearCurrentFilterSelections(item.Content.Type);
                    }

                    foreach (var item in filterItems)
                    {
                        _estFilter.ResetCurrentFilterSelections(item);
                    }
                }

                // The reload updates ResultsString, which raises OnRowFilterChanged to the owner.
                ReLoadFilter();
            }

            _refreshing = false;
        }

        public void ReloadFilterTypeData()
        {
            List<EstFilterSubType> useTypes = AllUsedFilterTypes;
            foreach (var type in EstimateFilter.AllPossibleFilterSubTypes)
            {
                // For example, if other rows use User and Room and this row is Room, User is
                // removed here while Room stays. Types that are freed up are appended to the end
                // of the list.
                if (useTypes.Contains(type) && type != SelectedFilterType)//if its used already elsewhere remove AND the filter type is not the current value
                {
                    QRFilterTypes.Remove(type);
                }
                else if (!QRFilterTypes.Contains(type)) // if unused include  AND the filter type is not already in QRFilterTypes list
                {
                    QRFilterTypes.Add(type);
                }

            }
        }



        public void ReLoadFilter()
        {
            Core.Sys.SelectableHierarchyItem<FilterItem> filterPortion = _estFilter.GetPortionOfCurrentFilter(SelectedFilterType, _resetRootNodeSelection);
            _resetRootNodeSelection = false;
            // The tree is built only while it is empty or holds another type, so later reloads of
            // the same type keep the existing nodes and their selection and expansion state.
            if (filterPortion != null && (FilterViewModel.FilterDropDownItems.Count == 0
                || FilterViewModel.FilterDropDownItems.Any(item => item.Content.Type != filterPortion.Content.Type))) //UPDATE the filter list from the estimate filter
            {
                FilterViewModel.ClearItems(); // clear items, old references to LIS remains and stacks.
                FilterViewModel.AddItem(filterPortion);
            }

            // Result text and counts are pushed on every reload, even when the tree itself was
            // kept.
            ResultsString = FilterViewModel.SelectedToString;
            OnChange("TotalSelected");
            OnChange("HasSelectedItems");
        }
        public double CalculateAdjustedBaseLine()
        {
            // A row with no type contributes zero to both the total and the count.
            if (!IsFilterTypeSelected) return 0;
            return FilterViewModel.FilterDropDownItems.Sum(item => CalculateAdjustedBaseLine(item));
        }

        public int CountAdjustedBaseLine()
        {
            if (!IsFilterTypeSelected) return 0;
            return FilterViewModel.FilterDropDownItems.Sum(item => CountAdjustedBaseLine(item));
        }

        private double CalculateAdjustedBaseLine(Core.Sys.SelectableHierarchyItem<FilterItem> node)
        {
            // Sums LineItemTotal of selected nodes at any depth. For example, an unselected root
            // with children of 40 (selected) and 60 (unselected) gives 40.
            return node.ChildItems.Sum(childItem => CalculateAdjustedBaseLine(childItem)) + GetLineItemTotalFromItem(node);
        }

        private int CountAdjustedBaseLine(Core.Sys.SelectableHierarchyItem<FilterItem> node)
        {
            // Unlike the total, the count adds FilteredLineItemsCount from every node, whether it
            // is selected or not.
            return node.ChildItems.Sum(childItem => CountAdjustedBaseLine(childItem)) + node.Content.FilteredLineItemsCount;
        }


        private double GetLineItemTotalFromItem(Core.Sys.SelectableHierarchyItem<FilterItem> node)
        {
            if (!node.Selected.GetValueOrDefault()) return 0;
            return node.Content.LineItemTotal;
        }

        public List<string> GetExpandedStates()
        {
            return FilterViewModel.GetExpandedStates();
        }

        public void SetExpandedStates(string[] expandStates)
        {
            FilterViewModel.SetExpandedStates(expandStates);
        }
    }
}
