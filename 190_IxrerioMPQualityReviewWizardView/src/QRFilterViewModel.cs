/*
 * Drives the quality review filter dialog. It holds a list of filter rows that share one
 * EstimateFilter built for the quality review type over the estimate. The constructor snapshots
 * the estimate's filter document, creates quiet default rows for user, room and category plus a
 * blank row, and restores saved expansion. Row events keep a blank row available, refresh each
 * row's type choices, and recompute the adjusted baseline and item count from the changed row.
 * RunFilter flags estimate items from all row trees and records subtotal QR data. OnClosing
 * restores the snapshot on cancel and always saves expanded node ids as comma-joined text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateFilter;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QRFilterViewModel : QualityReviewViewModelBase
    {
        private readonly EstimateFilter _estFilter;
        private readonly EDPL _edpl;
        private double _adjBaseline;
        private int _adjItemCount;

        public Action<bool> OnClose { get; set; }
        /// <summary>
        /// Copy of the estimate's filter document taken at construction. OnClosing puts it back
        /// when the dialog closes without apply.
        /// </summary>
        private EstFilterDoc _previousFilter;
        /// <summary>
        /// Set while every row reloads, so row filter events raised by those reloads do not start
        /// another recalculation.
        /// </summary>
        private bool Updating { get; set; }
        public bool ExcludeLaborMin
        {
            get
            {
                // When the estimate has no value yet, the user setting is copied into the
                // estimate's filter document on first read.
                if (!_edpl.ED.EstimateDoc.EstFilter.ExcludeLaborMinimumsInFilter.HasValue)
                    _edpl.ED.EstimateDoc.EstFilter.ExcludeLaborMinimumsInFilter = _edpl.ED.Xm8State.UserSettings.ExcludeLaborMinimumsInFilter;

                return _edpl.ED.EstimateDoc.EstFilter.ExcludeLaborMinimumsInFilter.GetValueOrDefault();
            }

            set
            {
                _edpl.ED.EstimateDoc.EstFilter.ExcludeLaborMinimumsInFilter = value;
                OnChange("ExcludeLaborMin");
            }
        }

        public string EstTotal => _estFilter.OriginalEstTotal.ToString("c0");
        public string EstItemCount => _estFilter.OriginalItemsCount.ToString("n0");

        /// <summary>
        /// Shows "-" when the adjusted values match the originals.
        /// </summary>
        public string AdjBaseline => IsActuallyFiltered ? _adjBaseline.ToString("c0") : "-";

        public Brush WarnUserOfZeroAmount
        {
            get
            {
                // A zero or negative adjusted baseline shows in red; anything above zero shows in
                // black.
                return _adjBaseline <= 0 ?
                    new SolidColorBrush(System.Windows.Media.Colors.Red) :
                    new SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }

        public string AdjItemCount => IsActuallyFiltered ? _adjItemCount.ToString("n0") : "-";

        public ObservableCollection<QRFilterItemViewModel> FilterItemList { get; set; }

        /// <summary>
        /// Counts as filtered when either the item count or the baseline differs from the original.
        /// The baseline uses a tolerant double comparison against the original QR approximation.
        /// </summary>
        public bool IsActuallyFiltered => (_adjItemCount != _estFilter.OriginalItemsCount || !Core.Sys.SysMath.DoubleEQ(_adjBaseline, _estFilter.OriginalQRFilterApprox));

        public bool AtLeastOneItemVisible => _adjItemCount > 0;

        public QRFilterViewModel(EDPL edpl)
            : base(edpl.ED)
        {
            _edpl = edpl;
            _estFilter = new EstimateFilter(edpl, Core.Sys.Enumerations.EstFilterType.QualityReview);
            FilterItemList = new ObservableCollection<QRFilterItemViewModel>();
            // The snapshot is taken before any row exists, so it holds the filter as it stood when
            // the dialog opened.
            _previousFilter = new EstFilterDoc(_edpl.ED.EstimateDoc.EstFilter);
            GetFilterDefaults();
            // Restoring must follow GetFilterDefaults, because it applies the saved ids to the
            // rows' trees.
            RestoreExpandedStates();


        }

        public override void CleanUpMemory()
        {
            base.CleanUpMemory();
            // Detaches the handlers attached in AddNewFilterRow before releasing the estimate
            // filter.
            FilterItemList.ForEach(item =>
            {
                item.OnRowCategoryChanged -= RowCategoryChanged;
                item.OnRowFilterChanged -= RowFilterChanged;
            });

            _estFilter?.CleanUp();
        }

        private void GetFilterDefaults()
        {
            // The three typed rows are set quietly, so RowCategoryChanged does not add or remove
            // rows during setup. The blank row goes through the public setter.
            AddNewFilterRow(EstFilterSubType.User, true);
            AddNewFilterRow(EstFilterSubType.Room, true);
            AddNewFilterRow(EstFilterSubType.Category, true);
            AddNewFilterRow(EstFilterSubType.None);
        }

        private void AddNewFilterRow(EstFilterSubType type = EstFilterSubType.None, bool quietly = false)
        {
            // A new row is created only while the number of rows with a chosen type is less than
            // one below the size of AllPossibleFilterSubTypes.
            if (GetAllUsedFilterTypes().Count < EstimateFilter.AllPossibleFilterSubTypes.Count() - 1)
            {
                QRFilterItemViewModel item = new QRFilterItemViewModel(_estFilter)
                {
                    GetAllUsedFilterTypes = GetAllUsedFilterTypes
                };

                item.OnRowCategoryChanged += RowCategoryChanged;
                item.OnRowFilterChanged += RowFilterChanged;
                FilterItemList.Add(item);
                // The quiet path refreshes every row's type choices itself, because no
                // OnRowCategoryChanged event is raised to do it.
                if (quietly)
                {
                    item.QuietlySetFilterType(type);
                    QuietRowCategoryChagnged();
                }
                else
                    item.SelectedFilterType = type;
            }
        }

        private List<EstFilterSubType> GetAllUsedFilterTypes()
        {
            // Rows with no type chosen are left out, so a blank row blocks no type.
            return FilterItemList.Where(item => item.IsFilterTypeSelected).Select(item => item.SelectedFilterType).ToList();
        }

        private void RowCategoryChanged([CanBeNull] QRFilterItemViewModel item, bool isValid)
        {
            // this is called when the second dropdown is selected.  i.e. CategoryPickList
            if (item != null)
            {
                // A row set back to none is dropped from the list.
                if (!item.IsFilterTypeSelected) //if its 'None'
                    FilterItemList.Remove(item);
            }

            // Appends a blank row when the list is empty or every row has a type, so a free row
            // stays available while the limit allows.
            if (FilterItemList.Count == 0 || FilterItemList.All(filter => filter.SelectedFilterType != EstFilterSubType.None))
                AddNewFilterRow();

            // Each row rebuilds its type choices, since a type was freed or taken.
            QuietRowCategoryChagnged();
        }

        private void QuietRowCategoryChagnged()
        {
            foreach (var item in FilterItemList)
            {
                item.ReloadFilterTypeData();
            }
        }

        private void RowFilterChanged([CanBeNull] QRFilterItemViewModel item)
        {
            if (!Updating)
            {
                //reload the current FilterItemList on the selected item so we can recalculate the current filter amount.
                CalculateAdjustedBaseLine(FilterItemList.IndexOf(item));
                // UpdateRowFilters reloads every row. The Updating flag makes the events raised by
                // those reloads return early above.
                if (item != null && FilterItemList.Contains(item))//prevent endless loop. item is also a child of itself for when it was sent from a child
                {
                    UpdateRowFilters();
                }
            }
        }

        private void CalculateAdjustedBaseLine(int idx)
        {
            if (FilterItemList.Count > idx)
            {
                QRFilterItemViewModel item = FilterItemList[idx];
                //calculate total baseline value after update to 'item'
                if (!item.IsFilterTypeSelected)
                {
                    _adjBaseline = Core.Sys.SysMath.DoubleEQ(0, _estFilter.OriginalQRFilterApprox) ?
                                   _estFilter.OriginalQRFilterApprox : _estFilter.OriginalEstTotal;
                    _adjItemCount = _estFilter.OriginalItemsCount;
                    return;
                }
                else
                {
                    _adjBaseline = item.CalculateAdjustedBaseLine();
                    _adjItemCount = item.CountAdjustedBaseLine();
                    // The first nonzero calculation stores the baseline both in the estimate
                    // filter and in the estimate's QR data as the starting approximation.
                    if (Core.Sys.SysMath.DoubleEQ(0, _estFilter.OriginalQRFilterApprox))
                        _estFilter.OriginalQRFilterApprox = _edpl.ED.EstimateDoc.QrData.EstApproximationOnStartingQR = _adjBaseline;
                }
            }
            // Notifications cover every property derived from the adjusted baseline and count.
            OnChange("AdjBaseline");
            OnChange("AdjItemCount");
            OnChange("WarnUserOfZeroAmount");
            OnChange("IsActuallyFiltered");
            OnChange("AtLeastOneItemVisible");
        }

        private void UpdateRowFilters()
        {
            if (!Updating)
            {
                // The flag is cleared only after all rows have reloaded.
                Updating = true;
                FilterItemList.ForEach(t => t.ReLoadFilter());
                Updating = false;
            }
        }

        public DialogsDoc GetDialogsDoc()
        {
            return _edpl.ED.Xm8State.DialogsDoc;
        }

        public void RunFilter()
        {
            // Reading ExcludeLaborMin may first copy the user setting into the estimate, and the
            // value is then written back to the user settings.
            _edpl.ED.Xm8State.UserSettings.ExcludeLaborMinimumsInFilter = ExcludeLaborMin;

            List<Core.Sys.SelectableHierarchyItem<FilterItem>> itemList = new List<Core.Sys.SelectableHierarchyItem<FilterItem>>();
            // Root nodes from every row are merged into one list, so the flags are applied in one
            // call across all types.
            FilterItemList.ForEach(item =>
            {
                itemList.AddRange(item.FilterViewModel.FilterDropDownItems);
            });

            _estFilter.ApplyFilterFlagOnEstimateItems(itemList);
            // The subtotal QR data is recorded only after the filter flags have been applied.
            EstimateFilter.RecordSubtotalQRData(EstData, EstData.EstimateDoc.QrData, _edpl.ED.EstimateDoc.Info.GetUnitPriceDecPlaces());
        }

        public void OnClosing(bool wasApplyClick)
        {
            // On cancel, the estimate's filter document is replaced by the snapshot taken at
            // construction.
            if (!wasApplyClick)
                _edpl.ED.EstimateDoc.EstFilter = _previousFilter;

            // Expanded state is saved whether or not the dialog was applied, and before OnClose
            // runs.
            SaveExpandedStates();
            OnClose?.Invoke(wasApplyClick);
        }

        private void RestoreExpandedStates()
        {
            string expandStates = _edpl.ED.EstimateDoc.EstFilter.GetExpandStatesIfActive();
            // An empty saved string leaves every node's expansion unchanged.
            if (expandStates.Length > 0)
            {
                string[] expandedStates = expandStates.Split(',');
                FilterItemList.ForEach(item =>
                {
                    item.SetExpandedStates(expandedStates);
                });
            }
        }

        private void SaveExpandedStates()
        {
            List<string> expandedList = new List<string>();
            foreach (var item in FilterItemList)
            {
                expandedList.AddRange(item.GetExpandedStates());
            }
            // Ids from all rows are joined with ",", the same separator RestoreExpandedStates
            // splits on.
            _edpl.ED.EstimateDoc.EstFilter.ExpandStates = string.Join(",", expandedList);
        }
    }
}
