/*
 * Shows estimates with their profile in a single-select, searchable smart list that has a filter
 * combo box, loading them asynchronously from EstData for the allowed profiles. The combo box
 * offers all estimates or only the current user's, plus a FEMA flood entry when that feature is
 * available, and it starts on the current user's view. Changing the filter reloads the data, and
 * the filter is applied as rows are built in the load callback. The chosen estimate's name and
 * profile code are read from the current selection each time they are requested.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using System;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SmartListRows;
    using Ixrerio.Interface.ITables;

    public class EstimateProfileSLModel : SmartListModel
    {
        public Result DialogResult { get; set; }

        public string SelectedEstimateName
        {
            // The selection is read from the list on each access, so later selection
            // changes are reflected.
            get
            {
                var selected = SelectedEstimate;
                return selected != null ? selected.Name : string.Empty;
            }
        }

        /// <summary>
        /// Converts the row's displayed profile name back to a profile name, then looks up its
        /// code; the result is empty when nothing is selected.
        /// </summary>
        public string SelectedProfileCode
        {
            get
            {
                var selected = SelectedEstimate;
                if (selected == null)
                    return string.Empty;

                var selProfile = selected.Profile;
                return _xm8State.CoreTables.ProfileMethods.GetProfileCode(Language.ProfileNameFromDisplay(selProfile));
            }
        }

        /// <summary>
        /// Takes the first selected row, or null when nothing is selected or that row is not an
        /// EstimateProfileSLRow.
        /// </summary>
        private EstimateProfileSLRow SelectedEstimate
        {
            get
            {
                var selRows = GetSelectedRows();
                return selRows.Count > 0 ? selRows[0] as EstimateProfileSLRow : null;
            }
        }

        private readonly string[] _profilesAllowed;
        private readonly IXm8State _xm8State;

        private EstimateFilter SelectedEstimateFilter { get; set; }

        private enum EstimateFilter
        {
            All,
            CurrentUser
        }

        /// <summary>
        /// Passes a null profilesAllowed on to the estimate query.
        /// </summary>
        public EstimateProfileSLModel(IXm8State xm8State)
            : this(xm8State, null)
        {
        }

        public EstimateProfileSLModel([NotNull] IXm8State xm8State, [CanBeNull] string[] profilesAllowed)
        {
            _xm8State = xm8State;
            _profilesAllowed = profilesAllowed;

            InitializeSmartList();
        }

        private void InitializeSmartList()
        {
            Flags |= SLFlags.AllowOpenAbsent;
            AllowMultipleSelection = false;
            ShowSearchPanel = true;
            ShowComboBox = true;

            InitializeSmartListButtons();

            RemoveCutCopyPasteDuplicate();

            // Index 1 is the current-user view, which matches the CurrentUser filter set on the
            // next line, so the combo box and the loaded rows agree from the start.
            ColumnsList = InitializeColumns();
            FilteredViews = InitializeTaskTypeFilters(_xm8State.IsAvailable(AvailableEnum.FEMAFlood));
            CurrentViewFilter = FilteredViews[1];
            SelectedEstimateFilter = EstimateFilter.CurrentUser;

            GetData(RefreshList);
        }

        private List<SmartListColumn> InitializeColumns()
        {
            return new List<SmartListColumn>()
            {
                new SmartListColumn("Name", RS.NAME, typeof(string), true, false, false, true, true, true),
                new SmartListColumn("Profile", RS.IXRERIO_PROFILE, typeof(string), true, false, false, true, true, true)
            };
        }

        private void InitializeSmartListButtons()
        {
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController> { EditButton, ViewButton, OpenButton });
            OkButton.IsEnabled = false;
            EditButton.IsEnabled = false;
        }

        [NotNull]
        private static List<ViewFilter> InitializeTaskTypeFilters(bool hasFemaFlood)
        {
            var showAlTasks = new ViewFilter { Operator = ViewFilterOperator.IsEqualTo, CaseSensitive = true, DisplayName = RS.SHOW_ALL_TEXT };
            var showCurrentUserTasks = new ViewFilter { Operator = ViewFilterOperator.IsEqualTo, CaseSensitive = true, DisplayName = RS.SHOW_CURRENT_USER_TEXT };

            var filters = new List<ViewFilter> { showAlTasks, showCurrentUserTasks };

            if (hasFemaFlood)
            {
                var showFemaFloodTasks = new ViewFilter { Operator = ViewFilterOperator.IsEqualTo, CaseSensitive = true, DisplayName = RS.SHOW_FEMA_FLOOD_TEXT };
                filters.Add(showFemaFloodTasks);
            }

            return filters;
        }

        /// <summary>
        /// Only the show-all and current-user texts change the filter. Any other text, including
        /// the FEMA flood entry, leaves the filter as it was, and then no reload happens. Reloading
        /// only on an actual change avoids a fetch when the same view is picked again.
        /// </summary>
        public override void FilterComboBoxSelectionChanged([NotNull] string addedStr, [NotNull] string removedStr)
        {
            var oldModelSettings = SelectedEstimateFilter;

            if (addedStr == RS.SHOW_ALL_TEXT)
                SelectedEstimateFilter = EstimateFilter.All;

            else if (addedStr == RS.SHOW_CURRENT_USER_TEXT)
                SelectedEstimateFilter = EstimateFilter.CurrentUser;

            if (SelectedEstimateFilter != oldModelSettings)
                GetData(RefreshList);
        }

        /// <summary>
        /// WaitingForData stays true until the callback has built the rows. The filter is read when
        /// the callback runs, not when the request was made.
        /// </summary>
        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            WaitingForData = true;
            EstData.GetEstimatesAsync(_xm8State, _profilesAllowed, items =>
            {
                var rows = new List<SmartListRow>();

                // Current-user mode keeps only estimates whose User equals the state's UserCode,
                // compared as exact strings.
                if (SelectedEstimateFilter == EstimateFilter.CurrentUser)
                {
                    foreach (EstimateSelectionItem estInfo in items)
                    {
                        if (estInfo.User == _xm8State.UserCode)
                        {
                            var row = new EstimateProfileSLRow(estInfo.Name, estInfo.Profile);
                            rows.Add(row);
                        }
                    }
                }
                else
                {
                    foreach (EstimateSelectionItem estInfo in items)
                    {
                        var row = new EstimateProfileSLRow(estInfo.Name, estInfo.Profile);
                        rows.Add(row);
                    }
                }

                WaitingForData = false;
                OnGetDataComplete(rows);
            });
        }
    }
}
